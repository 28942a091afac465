/*
 * Checks how project artifacts move between the Unchanged, Changed and Removed states. An edit
 * marks an artifact Changed, and a commit or rollback on the project returns its children to
 * Unchanged. A rollback also restores old values, a property that was not edited is still loaded
 * from the service, and removal cascades to dependent artifacts. Setup matches the destroyed-state
 * tests: one PamServiceMock per artifact type and one project holding Group1, TestCase1 and
 * Sequence1, rebuilt before every test.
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
    public class ModifiedStateTest
    {
        private IProjectRepository repository;
        /// <summary>
        /// The mocks stay in fields so a test can change their data after setup. LoadPropertyTest
        /// adds a property to groupPamService and watches its IsLoaded flag.
        /// </summary>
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
            projectPamService.QueryArtifactIdsField.Add(typeof(ProjectRepository), new List<string> { "Project1" });
            serviceDictionary.Add(typeof(Project), projectPamService);

            // Group service
            groupPamService = new PamServiceMock();
            groupPamService.QueryArtifactIdsField.Add(typeof(Project), new List<string> { "Group1" });
            serviceDictionary.Add(typeof(Group), groupPamService);

            // Test case service
            tcPamService = new PamServiceMock();
            // Status is the only test case property given a value to load.
            tcPamService.SimplePropertiesForLoading.Add("Status", TestCaseStatus.Undefined);
            tcPamService.QueryArtifactIdsField.Add(typeof(Group), new List<string> { "TestCase1" });
            serviceDictionary.Add(typeof(TestCase), tcPamService);

            // Sequence service
            tsService = new PamServiceMock();
            tsService.QueryArtifactIdsField.Add(typeof(Project), new List<string> { "Sequence1" });
            serviceDictionary.Add(typeof(TestSequence), tsService);

            // Item service
            itemService = new PamServiceMock();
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
        /// Commit all child changes
        /// </summary>
        [TestMethod]
        [Description("Commit saves all children changes")]
        public void CommitSavesAllChildrenTest()
        {
            var group = project.Groups.First();
            group.Comment = "Some comment of group";
            Assert.AreEqual(ProjectArtifactState.Changed, group.State);
            // The commit is called on the project, not the group, so the test shows that a
            // parent's commit reaches its children.
            project.Commit();
            Assert.AreEqual(ProjectArtifactState.Unchanged, group.State);
        }

        /// <summary>
        /// Test that change method has no effects to artifact state
        /// </summary>
        [TestMethod]
        [Description("Change method has no effect to artifact state")]
        public void ChangeNotEffectOnStateTest()
        {
            var group = project.Groups.First();
            group.Comment = "Some comment of group";
            Assert.AreEqual(ProjectArtifactState.Changed, group.State);
            // A second edit while Changed keeps the state at Changed, so repeated edits need no
            // further state.
            group.Name = "MyGroup";
            Assert.AreEqual(ProjectArtifactState.Changed, group.State);
        }

        /// <summary>
        /// Rollback all child changes
        /// </summary>
        [TestMethod]
        [Description("Rollback restores all children changes")]
        public void RollbackRestoresAllChildrenTest()
        {
            var group = project.Groups.First();
            // The name is read before the edit so the rollback can be checked against the loaded
            // value.
            string oldName = group.Name;
            group.Name = "MyNewGroup";
            Assert.AreEqual(ProjectArtifactState.Changed, group.State);
            
            // As with commit, the rollback is made on the project and must reach the group.
            project.Rollback();
            Assert.AreEqual(ProjectArtifactState.Unchanged, group.State);
            Assert.AreEqual(oldName, group.Name);
        }

        /// <summary>
        /// Check correct LoadProperty works
        /// </summary>
        [TestMethod]
        [Description("LoadProperty correct works")]
        public void LoadPropertyTest()
        {
            var group = project.Groups.First();
            // The value is added after the project has loaded, so the group can only get it from a
            // later load triggered by reading Comment.
            groupPamService.SimplePropertiesForLoading.Add("Comment", "General group");
            group.Name = "MyNewGroup";
            Assert.AreEqual(ProjectArtifactState.Changed, group.State);
            // Clearing the flag just before the read shows that the read of Comment is what calls
            // the service. Only Name was edited, so Comment is still loaded from the service while
            // the group is Changed.
            groupPamService.IsLoaded = false;
            Assert.AreEqual("General group", group.Comment);
            Assert.IsTrue(groupPamService.IsLoaded);
        }

        /// <summary>
        /// Remove test case
        /// </summary>
        [TestMethod]
        [Description("Removing test case should change the state to Removed")]
        public void RemoveTestCaseTest()
        {
            var tc = project.Groups.First().TestCases.First();
            // The item links the sequence to the test case. Committing it first makes it
            // Unchanged, so the Removed state checked below can only come from removing the test
            // case.
            var item = project.TestSequences.First().AddTestSequenceItem(tc);
            item.Commit();
            Assert.AreEqual(ProjectArtifactState.Unchanged, item.State);

            tc.Name = "TestCase for Remove";
            Assert.AreEqual(ProjectArtifactState.Changed, tc.State);

            // Remove takes the test case from Changed straight to Removed. It also marks the
            // sequence item that refers to it as Removed.
            tc.Remove();
            Assert.AreEqual(ProjectArtifactState.Removed, tc.State);
            Assert.AreEqual(ProjectArtifactState.Removed, item.State);
        }

        /// <summary>
        /// Remove group
        /// </summary>
        [TestMethod]
        [Description("Removing group should change the state to Removed")]
        public void RemoveGroupTest()
        {
            var group = project.Groups.First();
            group.Name = "Group for Remove";
            // Removing the group cascades to every test case it holds.
            group.Remove();
            Assert.AreEqual(ProjectArtifactState.Removed, group.State);
            // All returns true on an empty collection, so this check only means something because
            // setup gives the group TestCase1.
            Assert.IsTrue(group.TestCases.All(tc => tc.State == ProjectArtifactState.Removed));
        }
    }
}
