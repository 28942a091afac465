/*
 * Checks TestCase naming rules, that set properties are kept, the constructor's null-argument
 * check and FullPath. Setup registers empty mock services and builds a new project in memory, so
 * no stored ids are needed. That project has two groups: the first holds "Test case 1" to "Test
 * case 3" and the second is empty. The initializer runs again for each test, so renames and
 * additions never carry over.
 */
namespace Gets.UnitTests.BusinessLogic.Pam
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Gets.BusinessLogic.Pam;
    using Gets.BusinessLogic.Pam.InternalApi;
    using Gets.BusinessLogic.Pam.States;
    using Gets.UnitTests.BusinessLogic.Pam.Mocks;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// TestCaseTest keeps all tests for TestCase.
    /// </summary>
    [TestClass]
    public class TestCaseTest
    {
        /// <summary>
        /// The target project.
        /// </summary>
        private IProject targetProject;

        /// <summary>
        /// Sets up project for tests.
        /// </summary>
        [TestInitialize] 
        public void SetUpProjectForTests()
        {
            Dictionary<Type, IPamService> services = new Dictionary<Type, IPamService>();
            services.Add(typeof(Project), new PamServiceMock());
            services.Add(typeof(Group), new PamServiceMock());
            services.Add(typeof(TestCase), new PamServiceMock());
            services.Add(typeof(TestSequence), new PamServiceMock());
            services.Add(typeof(TestSequenceItem), new PamServiceMock());
            services.Add(typeof(TestSequenceReport), new PamServiceMock());
            services.Add(typeof(TestOutput), new PamServiceMock());
            IProjectRepository repository = new ProjectRepository(services);

            // The repository is cast to both IServiceProvider and IProjectArtifactFactory; either
            // cast throws InvalidCastException if ProjectRepository stops implementing that
            // interface.
            var stateProvider = new StateProvider((Gets.BusinessLogic.Pam.IServiceProvider)repository, (IProjectArtifactFactory)repository);
            
            // AddProject creates the artifacts in memory, unlike LoadProject, so the mocks need no
            // seeded ids.
            targetProject = repository.AddProject("FirstProject");
            targetProject.AddGroup("Parent group 1");
            // The tests reach groups and test cases by index, relying on Groups and TestCases
            // listing them in the order they were added.
            targetProject.Groups.ToList()[0].AddTestCase("Test case 1");
            targetProject.Groups.ToList()[0].AddTestCase("Test case 2");
            targetProject.Groups.ToList()[0].AddTestCase("Test case 3");
            targetProject.AddGroup("Parent group 2");
        }

        /// <summary>
        /// Test for renaming test case with valid name 
        /// </summary>
        [TestMethod]
        public void RenamingTestCaseWithValidNameTest()
        {
            string newTestCaseName = "New test case name for test";
            // The name is read back through the project graph, not from a saved reference, so the
            // test checks the stored name.
            targetProject.Groups.ToList()[0].TestCases.ToList()[0].Name = newTestCaseName;
            Assert.AreEqual(targetProject.Groups.ToList()[0].TestCases.ToList()[0].Name, newTestCaseName, "Rename operation failed");
        }
        
        /// <summary>
        /// Test for renaming test case with empty name also generate exception
        /// </summary>
        [ExpectedException(typeof(PamException), "Test case name can't be empty")]
        [TestMethod]
        public void RenamingTestCaseWithEmptyNameTest()
        {
            // Assigning an empty name must throw PamException. The string given to
            // ExpectedException is only the failure message MSTest shows when no exception is
            // thrown; it is not compared with the exception's message.
            targetProject.Groups.ToList()[0].TestCases.ToList()[0].Name = string.Empty;
        }

        /// <summary>
        /// Test for renaming test case name with error. 
        /// Also generate exception.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(PamException), "Test case name should be unique")]
        public void RenamingTestCaseWithDuplicatedNameTest()
        {
            // "Test case 2" already exists in the same group, so renaming the first case to it
            // must fail the uniqueness check.
            targetProject.Groups.ToList()[0].TestCases.ToList()[0].Name = "Test case 2";
        }
        
        /// <summary>
        /// Creating new test case to make sure it has properties we put
        /// </summary>
        [TestMethod]
        public void KeepingTestCaseBodyAndStatusTest()
        {
            // The second group is empty, so the new case sits at index 0. Reusing "Test case 1"
            // here throws nothing, so names only have to be unique within a group.
            var testCase = targetProject.Groups.ToList()[1].AddTestCase("Test case 1");
            testCase.Status = TestCaseStatus.Active;
            testCase.ScriptBody = "Some body";
            Assert.AreEqual(targetProject.Groups.ToList()[1].TestCases.ElementAt(0).Status, TestCaseStatus.Active, "Status was changed");
            Assert.AreEqual(targetProject.Groups.ToList()[1].TestCases.ElementAt(0).ScriptBody, "Some body", "Script body was changed");
        }
        
        /// <summary>
        /// Test for test case exception. 
        /// In order to create TestCase new instance we need factory and after loading
        /// state for it. Otherwise exception.
        /// </summary>
        [ExpectedException(typeof(ArgumentNullException), "An NULL factory parameter was specified")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.Implementation.TestCase")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Gets.BusinessLogic.Pam.TestCase")]
        [TestMethod]
        public void TestCaseThrowsOnParametersEmptyTest()
        {
            // The result is never assigned, which is why the CA1806 suppressions are present; the
            // constructor must reject the null group with ArgumentNullException.
            new TestCase((Group)null, (IState)null);
        }
        
        /// <summary>
        /// Test get path for test case.
        /// </summary>
        [TestMethod]
        public void TestCaseGetPathTest()
        {
            var test = targetProject.Groups.ToList()[0].TestCases.ToList()[0];
            // Setting Comment does not affect the check: FullPath of a case inside a group must
            // differ from its bare Name.
            test.Comment = "Some comment";
            Assert.AreNotEqual(test.Name, test.FullPath);
        }
    }
}
