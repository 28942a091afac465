/*
 * Checks how a project artifact's state moves between Synchronized, Changed and Removed. Setup
 * gives each artifact type its own mock storage service and seeds the parent-to-child id lists, so
 * loading "Project1" yields a project with one group, one test case and one sequence. Every test
 * then starts from that freshly loaded project. The tests cover commit and rollback leaving an
 * unedited artifact alone, an edit marking it Changed, and removal. Removing a test case or group
 * passes Removed on to what depends on it; removing a sequence item leaves its test case
 * untouched.
 */
namespace Gets.UnitTests.BusinessLogic.Pam.States
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Gets.BusinessLogic.Pam.InternalApi;
    using Gets.UnitTests.BusinessLogic.Pam.Mocks;
    using Gets.BusinessLogic.Pam;
    using Gets.BusinessLogic.Pam.States;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// Tests the artifact properties
    /// </summary>
    [TestClass]
    public class SynchronizedStateTest
    {
        /// <summary>
        /// Rebuilt before every test by the initializer, so state changes made in one test never
        /// reach another.
        /// </summary>
        private IProjectRepository repository;
        private PamServiceMock projectPamService;
        private PamServiceMock groupPamService;
        private PamServiceMock tcPamService;
        private PamServiceMock tsService;
        private PamServiceMock itemService;
        private IProject project;

        /// <summary>
        /// Runs before each test method, giving each test a new repository and a newly loaded
        /// project.
        /// </summary>
        [TestInitialize]
        public void SetUpProjectForTests()
        {

            Dictionary<Type, IPamService> services = new Dictionary<Type, IPamService>();

            projectPamService = new PamServiceMock();
            // Each id list is keyed by the type of the artifact that owns the children, so the
            // repository asks this service for project ids and gets "Project1", the id LoadProject
            // uses below.
            projectPamService.QueryArtifactIdsField.Add(typeof(ProjectRepository), new List<string> { "Project1" });
            services.Add(typeof(Project), projectPamService);

            groupPamService = new PamServiceMock();
            // One group under the project, so Groups.First() in the tests has an element.
            groupPamService.QueryArtifactIdsField.Add(typeof(Project), new List<string> { "Group1" });
            services.Add(typeof(Group), groupPamService);

            tcPamService = new PamServiceMock();
            // Supplies a loaded value for the test case's Status property.
            tcPamService.SimplePropertiesForLoading.Add("Status", TestCaseStatus.Unknown);

            // One test case under the group, which the removal tests reach through
            // Groups.First().TestCases.First().
            tcPamService.QueryArtifactIdsField.Add(typeof(Group), new List<string> { "TestCase1" }); 
            services.Add(typeof(TestCase), tcPamService);

            tsService = new PamServiceMock();
            // One sequence under the project, used as the target of AddTestSequenceItem.
            tsService.QueryArtifactIdsField.Add(typeof(Project), new List<string> { "Sequence1" });
            services.Add(typeof(TestSequence), tsService);

            itemService = new PamServiceMock();
            // Items, reports and outputs get services with no seeded ids, so they load empty, but
            // every artifact type the tests touch still has a service in the map.
            services.Add(typeof(TestSequenceItem), itemService);

            var repoService = new PamServiceMock();
            services.Add(typeof(TestSequenceReport), repoService);

            var toService = new PamServiceMock();
            services.Add(typeof(TestOutput), toService);

            repository = new ProjectRepository(services);
            
            // A project loaded from storage starts Synchronized, and the commit and rollback tests
            // depend on that.
            project = repository.LoadProject("Project1");
        }

        /// <summary>
        /// Commit method not changes the artifact state
        /// </summary>
        [Description("Commit method not changes the artifact state"), TestMethod]
        public void CommitNotChangesState()
        {
            // Committing with no pending edits must leave the state at Synchronized.
            project.Commit();
            Assert.AreEqual(ProjectArtifactState.Synchronized, project.State);
        }

        /// <summary>
        /// Rollback method not changes the artifact state
        /// </summary>
        [Description("Rollback method not changes the artifact state"), TestMethod]
        public void RollbackNotChangesState()
        {
            project.Rollback();
            Assert.AreEqual(ProjectArtifactState.Synchronized, project.State);
        }

        /// <summary>
        /// Changing the name should change the state to Changed
        /// </summary>
        [Description("Rollback method not change the artifact state"), TestMethod]
        public void ChangeMethodChangeState()
        {
            // A plain property assignment is enough to mark the artifact Changed, with no commit
            // call.
            project.Name = "New name";
            Assert.AreEqual(ProjectArtifactState.Changed, project.State);
        }

        /// <summary>
        /// Removing test case should change the state to Removed
        /// </summary>
        [Description("Removing test case should change the state to Removed"), TestMethod]
        public void RemoveTestCaseTest()
        {
            var tc = project.Groups.First().TestCases.First();
            // The item is committed first so its state is Synchronized, so a later Removed state
            // can come only from removing the test case.
            var item = project.TestSequences.First().AddTestSequenceItem(tc);
            item.Commit();

            Assert.AreEqual(ProjectArtifactState.Synchronized, item.State);

            // Removing the test case must also mark the sequence item that references it as
            // Removed.
            tc.Remove();

            Assert.AreEqual(ProjectArtifactState.Removed, tc.State);
            Assert.AreEqual(ProjectArtifactState.Removed, item.State);
        }

        /// <summary>
        /// Removing group should change the state to Removed
        /// </summary>
        [Description("Removing group should change the state to Removed"), TestMethod]
        public void RemoveGroupTest()
        {
            var group = project.Groups.First();
            group.Remove();

            Assert.AreEqual(ProjectArtifactState.Removed, group.State);
            // All() is true on an empty sequence, but the group holds the loaded TestCase1, so
            // this check does test something.
            Assert.IsTrue(group.TestCases.All(tc => tc.State == ProjectArtifactState.Removed));
        }

        /// <summary>
        /// Remove test sequence item hasn't effect to related artifacts
        /// </summary>
        [Description("Remove test sequence item hasn't effect to related artifacts"), TestMethod]
        public void RemoveTestSequenceItemTest()
        {
            TestCase tc = project.Groups.First().TestCases.First() as TestCase;
            TestSequenceItem item = project.TestSequences.First().AddTestSequenceItem(tc) as TestSequenceItem;

            item.Commit();

            Assert.AreEqual(ProjectArtifactState.Synchronized, item.State);

            // Removal here starts at the item, not at the test case it references.
            item.Remove();

            // The test case stays Synchronized. Its RelatedArtifacts list is empty while
            // DependentArtifacts still has entries, and the removed item keeps related artifacts
            // but has no dependents.
            Assert.AreEqual(ProjectArtifactState.Synchronized, tc.State);
            Assert.IsFalse(tc.RelatedArtifacts.Any());
            Assert.IsTrue(tc.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Removed, item.State);
            Assert.IsTrue(item.RelatedArtifacts.Any());
            Assert.IsFalse(item.DependentArtifacts.Any());
        }
    }
}
