/*
 * Checks that a test case which has been removed and then committed reaches the Destroyed state,
 * and that every later action on it throws PamException. These actions are commit, remove,
 * rollback, setting a property and reading a property. Before each test a new repository is built
 * from one PamServiceMock per artifact type, so each test loads its own project with one group
 * holding one test case. Each test removes that test case, commits it, asserts Destroyed, and then
 * makes the one call under test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gets.BusinessLogic.Pam;
using Gets.BusinessLogic.Pam.InternalApi;
using Gets.UnitTests.BusinessLogic.Pam.Mocks;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.BusinessLogic.Pam.States
{
    [TestClass]
    public class DestroyedStateTest
    {
        /// <summary>
        /// Rebuilt by SetUpProjectForTests before every test, so state left by one test never
        /// reaches the next.
        /// </summary>
        private IProjectRepository repository;
        private PamServiceMock projectPamService;
        private PamServiceMock groupPamService;
        private PamServiceMock tcPamService;
        private PamServiceMock tsService;
        private PamServiceMock itemService;

        private IProject project;

        #region [ Additional test attributes ]

        // Use TestInitialize to run code before running each test 
        #region [ SetUpProjectForTests ]
        [TestInitialize]
        public void SetUpProjectForTests()
        {
            // Creates services for each artifact type
            var serviceDictionary = new Dictionary<Type, IPamService>();

            // Project service
            projectPamService = new PamServiceMock();
            // Ids are registered under the parent type. The repository is the parent of projects,
            // so LoadProject("Project1") below finds this id. Groups hang under Project, test
            // cases under Group, and sequences under Project.
            projectPamService.QueryArtifactIdsField.Add(typeof(ProjectRepository), new List<string> { "Project1" });
            serviceDictionary.Add(typeof(Project), projectPamService);

            // Group service
            groupPamService = new PamServiceMock();
            groupPamService.QueryArtifactIdsField.Add(typeof(Project), new List<string> { "Group1" });
            serviceDictionary.Add(typeof(Group), groupPamService);

            // Test case service
            tcPamService = new PamServiceMock();
            // Gives the test case a Status value, TestCaseStatus.Undefined, to load.
            tcPamService.SimplePropertiesForLoading.Add("Status", TestCaseStatus.Undefined);
            tcPamService.QueryArtifactIdsField.Add(typeof(Group), new List<string> { "TestCase1" });
            serviceDictionary.Add(typeof(TestCase), tcPamService);

            // Sequence service
            tsService = new PamServiceMock();
            tsService.QueryArtifactIdsField.Add(typeof(Project), new List<string> { "Sequence1" });
            serviceDictionary.Add(typeof(TestSequence), tsService);

            // Item service
            itemService = new PamServiceMock();
            // No ids are registered here, so no sequence items are set up under the sequence.
            serviceDictionary.Add(typeof(TestSequenceItem), itemService);

            // Sequence report service
            var reportService = new PamServiceMock();
            serviceDictionary.Add(typeof(TestSequenceReport), reportService);

            // Test output service
            var outputService = new PamServiceMock();
            serviceDictionary.Add(typeof(TestOutput), outputService);
            
            // Create repository
            repository = new ProjectRepository(serviceDictionary);
            // Load project
            project = repository.LoadProject("Project1");
        }
        #endregion
        #endregion


        /// <summary>
        /// Commit throw an exception
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "TestCase is destroyed")]
        public void CommitThrowsTest()
        {
            // The id lists in setup give exactly one group and one test case, so First() returns
            // TestCase1.
            var tc = project.Groups.First().TestCases.First();

            // Remove alone leaves the state at Removed. Only the following Commit turns it into
            // Destroyed.
            tc.Remove();
            tc.Commit();
            Assert.AreEqual(ProjectArtifactState.Destroyed, tc.State);
            // The test passes only if a PamException is thrown in the method. The text in
            // ExpectedException is just the message MSTest reports when no exception is thrown,
            // not a check on the exception's message.
            tc.Commit();
        }

        /// <summary>
        /// Remove throw an exception
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "TestCase is destroyed")]
        public void RemoveThrowsTest()
        {
            var tc = project.Groups.First().TestCases.First();

            tc.Remove();
            tc.Commit();
            Assert.AreEqual(ProjectArtifactState.Destroyed, tc.State);
            tc.Remove();
        }

        /// <summary>
        /// Rollback throw an exception
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "TestCase is destroyed")]
        public void RollbackThrowsTest()
        {
            var tc = project.Groups.First().TestCases.First();

            tc.Remove();
            tc.Commit();
            Assert.AreEqual(ProjectArtifactState.Destroyed, tc.State);
            tc.Rollback();
        }

        /// <summary>
        /// ChangeProperty throws an exception
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "TestCase is destroyed")]
        public void ChangePropertyThrowsTest()
        {
            var tc = project.Groups.First().TestCases.First();

            tc.Remove();
            tc.Commit();
            Assert.AreEqual(ProjectArtifactState.Destroyed, tc.State);
            // Setting a property counts as a change, and a destroyed item refuses it.
            tc.Name = "Hello";
        }

        /// <summary>
        /// LoadProperty throws an exception
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "TestCase is destroyed")]
        public void LoadPropertyThrowsTest()
        {
            var tc = project.Groups.First().TestCases.First();

            tc.Remove();
            tc.Commit();
            Assert.AreEqual(ProjectArtifactState.Destroyed, tc.State);
            // The ToString call only turns the read into a statement. The read of Name is what
            // must throw.
            tc.Name.ToString();
        }
    }
}
