/*
 * Tests the Removed state of project artifacts in a ProjectRepository built on mock PAM services,
 * one mock per artifact type. Each run starts from a fresh project with one group, one test case
 * and one sequence. Most tests first add the case to the sequence and commit the new item. They
 * then remove the case, group or item and check each artifact's state and links after a further
 * Remove, Commit or Rollback. Tests must not rely on order, since every field is rebuilt before
 * each test.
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
    public class RemovedStateTest
    {
        /// <summary>
        /// Replaced before every test by the initializer, so removals, commits and rollbacks in one
        /// test never carry over into another.
        /// </summary>
        private IProjectRepository repository;
        private PamServiceMock projectPamService;
        /// <summary>
        /// The group, test case and sequence mocks are kept as fields so tests can seed loaded
        /// properties or reset IsLoaded on one specific service after setup.
        /// </summary>
        private PamServiceMock groupPamService;
        private PamServiceMock tcPamService;
        private PamServiceMock tsService;
        private PamServiceMock itemService;

        /// <summary>
        /// Loaded at the end of setup and used as the entry point for groups, test cases and
        /// sequences in every test.
        /// </summary>
        private IProject project;

        [TestInitialize]
        public void SetUpProjectForTests()
        {
            // Each mock's QueryArtifactIdsField maps the owner type to the ids it returns. The
            // repository answers Project1, the project answers Group1 and Sequence1, and Group1
            // answers TestCase1, so every First() call below finds exactly one artifact.
            IDictionary<Type, IPamService> services = new Dictionary<Type, IPamService>();
            projectPamService = new PamServiceMock();
            projectPamService.QueryArtifactIdsField.Add(typeof (ProjectRepository), new List<String> {"Project1"});
            services.Add(typeof (Project), projectPamService);
            groupPamService = new PamServiceMock();
            groupPamService.QueryArtifactIdsField.Add(typeof(Project), new List<String> { "Group1" });
            services.Add(typeof(Group), groupPamService);
            tcPamService = new PamServiceMock();
            // Every test case loaded through this mock gets Valid as its Status property.
            tcPamService.SimplePropertiesForLoading.Add("Status", TestCaseStatus.Valid);
            tcPamService.QueryArtifactIdsField.Add(typeof(Group), new List<String> { "TestCase1" });
            services.Add(typeof(TestCase), tcPamService);
            tsService = new PamServiceMock();
            tsService.QueryArtifactIdsField.Add(typeof(Project), new List<String> { "Sequence1" });
            services.Add(typeof(TestSequence), tsService);
            itemService = new PamServiceMock();
            services.Add(typeof(TestSequenceItem), itemService);
            // The report and output mocks have no query ids configured; they are only registered
            // so that every artifact type has a service in the map.
            var reportService = new PamServiceMock();
            services.Add(typeof(TestSequenceReport), reportService);
            var outputService = new PamServiceMock();
            services.Add(typeof(TestOutput), outputService);
            // All services must be in the map before LoadProject runs, because loading walks from
            // the project down through groups, test cases and sequences.
            repository = new ProjectRepository(services);
            project = repository.LoadProject("Project1");
        }

        [TestMethod]
        [Description("LoadProperty correct works")]
        public void LoadPropertyTest()
        {
            IGroup group = project.Groups.First();
            // Comment is seeded before any read, so the value can only come from the service's
            // loaded properties.
            groupPamService.SimplePropertiesForLoading.Add("Comment", "General group");
            group.Remove();
            Assert.AreEqual(ProjectArtifactState.Removed, group.State);
            // Resetting IsLoaded after Remove lets the following read prove that accessing a
            // property on a removed group still loads it from the service.
            groupPamService.IsLoaded = false;
            Assert.AreEqual("General group", group.Comment);
            Assert.IsTrue(groupPamService.IsLoaded);
        }

        [TestMethod]
        [Description("Remove throws exception")]
        [ExpectedException(typeof(PamException), "The group already removed")]
        public void RemoveThrowsExceptionTest()
        {
            IGroup group = project.Groups.First();
            groupPamService.SimplePropertiesForLoading.Add("Comment", "General group");
            group.Remove();
            // The first Remove must succeed so that the expected PamException can only come from
            // the second call.
            Assert.AreEqual(ProjectArtifactState.Removed, group.State);
            group.Remove();
        }

        [TestMethod]
        [Description("Change throws exception")]
        [ExpectedException(typeof(PamException), "The removed group can not be changed")]
        public void ChangeThrowsExceptionTest()
        {
            IGroup group = project.Groups.First();
            groupPamService.SimplePropertiesForLoading.Add("Comment", "General group");
            group.Remove();
            // Checking the state first makes sure the exception is caused by the assignment below,
            // not by Remove.
            Assert.AreEqual(ProjectArtifactState.Removed, group.State);
            group.Name = "Hello";
        }

        [TestMethod]
        [Description("Removing test case should change the state to Destroyed")]
        public void RemoveTestCaseTest()
        {
            var testCase = (TestCase) project.Groups.First().TestCases.First();
            // Adding the case to the sequence creates an item that links back to the case.
            // Committing it makes the item Valid, so later state changes come only from the
            // removal.
            var outItem = (TestSequenceItem) project.TestSequences.First().AddTestSequenceItem(testCase);
            outItem.Commit();
            Assert.AreEqual(ProjectArtifactState.Valid, outItem.State);
            // Removing the case cascades Removed to its item. Both links survive for now: the case
            // still lists the item as dependent, and the item still lists the case as related.
            testCase.Remove();
            Assert.AreEqual(ProjectArtifactState.Removed, testCase.State);
            Assert.IsFalse(testCase.RelatedArtifacts.Any());
            Assert.IsTrue(testCase.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Removed, outItem.State);
            Assert.IsTrue(outItem.RelatedArtifacts.Any());
            Assert.IsFalse(outItem.DependentArtifacts.Any());
            // Commit destroys both removed artifacts and clears their links on both sides, and the
            // project itself returns to Valid.
            project.Commit();
            Assert.AreEqual(ProjectArtifactState.Destroyed, testCase.State);
            Assert.IsFalse(testCase.RelatedArtifacts.Any());
            Assert.IsFalse(testCase.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Destroyed, outItem.State);
            Assert.IsFalse(outItem.RelatedArtifacts.Any());
            Assert.IsFalse(outItem.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Valid, project.State);
        }

        [TestMethod]
        [Description("Removing group should change the state to Removed")]
        public void RemoveGroupTest()
        {
            var group = project.Groups.First() as Group;
            // Removing a group cascades Removed to every test case it contains.
            group.Remove();
            Assert.AreEqual(ProjectArtifactState.Removed, group.State);
            Assert.IsTrue(group.TestCases.All(tc => tc.State == ProjectArtifactState.Removed));
            // After commit the destroyed group has lost its children as well as its related and
            // dependent links.
            project.Commit();
            Assert.AreEqual(ProjectArtifactState.Destroyed, group.State);
            Assert.IsFalse(group.RelatedArtifacts.Any());
            Assert.IsFalse(group.DependentArtifacts.Any());
            Assert.IsFalse(group.Children.Any());
            Assert.AreEqual(ProjectArtifactState.Valid, project.State);
        }

        [TestMethod]
        [Description("Removing TestSequenceItem should change the state to Destroyed")]
        public void RemoveTestSequenceItemTest()
        {
            var testCase = (TestCase) project.Groups.First().TestCases.First();
            var outItem = (TestSequenceItem) project.TestSequences.First().AddTestSequenceItem(testCase);
            outItem.Commit();
            Assert.AreEqual(ProjectArtifactState.Valid, outItem.State);
            // Removing only the item does not cascade upward: the referenced case stays Valid and
            // keeps the item as a dependent until commit.
            outItem.Remove();
            Assert.AreEqual(ProjectArtifactState.Valid, testCase.State);
            Assert.IsFalse(testCase.RelatedArtifacts.Any());
            Assert.IsTrue(testCase.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Removed, outItem.State);
            Assert.IsTrue(outItem.RelatedArtifacts.Any());
            Assert.IsFalse(outItem.DependentArtifacts.Any());
            // Commit destroys only the item; the case remains Valid but no longer has any
            // dependent artifacts.
            project.Commit();
            Assert.AreEqual(ProjectArtifactState.Valid, testCase.State);
            Assert.IsFalse(testCase.RelatedArtifacts.Any());
            Assert.IsFalse(testCase.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Destroyed, outItem.State);
            Assert.IsFalse(outItem.RelatedArtifacts.Any());
            Assert.IsFalse(outItem.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Valid, project.State);
        }

        [TestMethod]
        [Description("Rollback project has effect to children")]
        public void RollbackProjectTest()
        {
            var testCase = (TestCase) project.Groups.First().TestCases.First();
            var outItem = (TestSequenceItem) project.TestSequences.First().AddTestSequenceItem(testCase);
            outItem.Commit();
            Assert.AreEqual(ProjectArtifactState.Valid, outItem.State);
            testCase.Remove();
            Assert.AreEqual(ProjectArtifactState.Removed, testCase.State);
            Assert.IsFalse(testCase.RelatedArtifacts.Any());
            Assert.IsTrue(testCase.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Removed, outItem.State);
            Assert.IsTrue(outItem.RelatedArtifacts.Any());
            Assert.IsFalse(outItem.DependentArtifacts.Any());
            // A project-level rollback undoes the cascaded removal. Both the case and the item
            // return to Valid with their links intact.
            project.Rollback();
            Assert.AreEqual(ProjectArtifactState.Valid, testCase.State);
            Assert.IsFalse(testCase.RelatedArtifacts.Any());
            Assert.IsTrue(testCase.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Valid, outItem.State);
            Assert.IsTrue(outItem.RelatedArtifacts.Any());
            Assert.IsFalse(outItem.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Valid, project.State);
        }

        [TestMethod]
        [Description("Rollback test case hasn't effect to dependent artifacts")]
        public void RollbackTestCaseTest()
        {
            var testCase = (TestCase) project.Groups.First().TestCases.First();
            var outItem = (TestSequenceItem) project.TestSequences.First().AddTestSequenceItem(testCase);
            outItem.Commit();
            Assert.AreEqual(ProjectArtifactState.Valid, outItem.State);
            testCase.Remove();
            Assert.AreEqual(ProjectArtifactState.Removed, testCase.State);
            Assert.IsFalse(testCase.RelatedArtifacts.Any());
            Assert.IsTrue(testCase.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Removed, outItem.State);
            Assert.IsTrue(outItem.RelatedArtifacts.Any());
            Assert.IsFalse(outItem.DependentArtifacts.Any());
            // Rolling back only the case restores the case but leaves its dependent item Removed,
            // while the project still ends Valid.
            testCase.Rollback();
            Assert.AreEqual(ProjectArtifactState.Valid, testCase.State);
            Assert.IsFalse(testCase.RelatedArtifacts.Any());
            Assert.IsTrue(testCase.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Removed, outItem.State);
            Assert.IsTrue(outItem.RelatedArtifacts.Any());
            Assert.IsFalse(outItem.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Valid, project.State);
        }

        [TestMethod]
        [Description("Rollback group thru test case")]
        public void RollbackGroupThruTestCaseTest()
        {
            var group = project.Groups.First() as Group;
            var testCase = group.TestCases.First() as TestCase;
            var outItem = project.TestSequences.First().AddTestSequenceItem(testCase) as TestSequenceItem;
            outItem.Commit();
            Assert.AreEqual(ProjectArtifactState.Valid, outItem.State);
            // The group removal cascades through the case to the item and marks the project
            // Modified.
            group.Remove();
            Assert.AreEqual(ProjectArtifactState.Modified, project.State);
            Assert.AreEqual(ProjectArtifactState.Removed, group.State);
            Assert.AreEqual(ProjectArtifactState.Removed, testCase.State);
            Assert.AreEqual(ProjectArtifactState.Removed, outItem.State);
            // Rolling back the case also restores its parent group, but not the dependent item.
            // Unlike the direct group rollback in the next test, the project stays Modified
            // afterwards.
            testCase.Rollback();
            Assert.AreEqual(ProjectArtifactState.Valid, group.State);
            Assert.AreEqual(ProjectArtifactState.Valid, testCase.State);
            Assert.AreEqual(ProjectArtifactState.Removed, outItem.State);
            Assert.AreEqual(ProjectArtifactState.Modified, project.State);
        }

        [TestMethod]
        [Description("Rollback group correct works")]
        public void RollbackGroupTest()
        {
            var group = project.Groups.First() as Group;
            var testCase = group.TestCases.First() as TestCase;
            var outItem = project.TestSequences.First().AddTestSequenceItem(testCase) as TestSequenceItem;
            outItem.Commit();
            Assert.AreEqual(ProjectArtifactState.Valid, outItem.State);
            group.Remove();
            Assert.AreEqual(ProjectArtifactState.Modified, project.State);
            Assert.AreEqual(ProjectArtifactState.Removed, group.State);
            Assert.AreEqual(ProjectArtifactState.Removed, testCase.State);
            Assert.AreEqual(ProjectArtifactState.Removed, outItem.State);
            // A direct group rollback restores the group and its case and returns the project to
            // Valid. The item removed through the case stays Removed.
            group.Rollback();
            Assert.AreEqual(ProjectArtifactState.Valid, group.State);
            Assert.AreEqual(ProjectArtifactState.Valid, testCase.State);
            Assert.AreEqual(ProjectArtifactState.Removed, outItem.State);
            Assert.AreEqual(ProjectArtifactState.Valid, project.State);
        }

        [TestMethod]
        [Description("Rollback TestSequenceItem has effect to related artifacts")]
        public void RollbackTestSequenceItemTest()
        {
            var testCase = (TestCase) project.Groups.First().TestCases.First();
            var outItem = (TestSequenceItem) project.TestSequences.First().AddTestSequenceItem(testCase);
            outItem.Commit();
            Assert.AreEqual(ProjectArtifactState.Valid, outItem.State);
            testCase.Remove();
            Assert.AreEqual(ProjectArtifactState.Removed, testCase.State);
            Assert.IsFalse(testCase.RelatedArtifacts.Any());
            Assert.IsTrue(testCase.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Removed, outItem.State);
            Assert.IsTrue(outItem.RelatedArtifacts.Any());
            Assert.IsFalse(outItem.DependentArtifacts.Any());
            // Rolling back the item also restores the related case whose removal removed it. Both
            // return to Valid with their links unchanged.
            outItem.Rollback();
            Assert.AreEqual(ProjectArtifactState.Valid, testCase.State);
            Assert.IsFalse(testCase.RelatedArtifacts.Any());
            Assert.IsTrue(testCase.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Valid, outItem.State);
            Assert.IsTrue(outItem.RelatedArtifacts.Any());
            Assert.IsFalse(outItem.DependentArtifacts.Any());
            Assert.AreEqual(ProjectArtifactState.Valid, project.State);
        }
    }
}
