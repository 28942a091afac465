/*
 * Checks how artifacts held by a project repository leave the New state. Each test starts from a
 * fresh repository built in the initializer, which maps every artifact type to its own
 * PamServiceMock. The test then builds a project tree through the Add methods and asserts State
 * before and after a single call. Commit spreads in three ways: down from a project to all its
 * descendants, up from a child to its ancestors, and from a sequence item to the test case it
 * references. It does not spread from a test case to the items that reference it. Remove and
 * Rollback on a New project make the whole tree Destroyed, and editing a property leaves New
 * unchanged.
 */
using Gets.BusinessLogic.Pam;
using Gets.BusinessLogic.Pam.InternalApi;
using Gets.UnitTests.BusinessLogic.Pam.Mocks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Collections.Generic;

namespace Gets.UnitTests.BusinessLogic.Pam.States
{
    /// <summary>
    ///This is a test class for NewState and is intended
    ///to contain all NewState Unit Tests
    ///</summary>
    [TestClass()]
    public class NewStateTest
    {        
        /// <summary>
        /// Контейнер pam сервисов.
        /// </summary>
        IProjectRepository repository;

        /// <summary>
        ///A test for Commit
        ///</summary>
        [TestMethod()]
        [Description(
            "NewState Saves All Artifacts On Parent Commit")]
        public void SavesAllArtifactsOnParentCommitTest()
        {
            // Every artifact, whatever its kind or depth, must be New right after its Add call;
            // the asserts below check this level by level before anything is saved.
            IProject project = repository.AddProject("Project1");
            Assert.AreEqual(ProjectArtifactState.New, project.State);

            IGroup group1 = project.AddGroup("Group1");
            Assert.AreEqual(ProjectArtifactState.New, group1.State);

            // Group2 is nested inside Group1, so the commit below has to reach two levels of
            // groups, not only the project's direct children.
            IGroup group2 = group1.AddGroup("Group2");            
            Assert.AreEqual(ProjectArtifactState.New, group2.State);

            ITestCase testCase = group2.AddTestCase("TC1");
            Assert.AreEqual(ProjectArtifactState.New, testCase.State);

            ITestSequence testSequence = project.AddTestSequence("TS1");
            Assert.AreEqual(ProjectArtifactState.New, testSequence.State);

            // The item refers to a test case that sits in another branch of the tree, under
            // Group2, so it depends on both the sequence and that test case.
            ITestSequenceItem item = testSequence.AddTestSequenceItem(testCase);
            Assert.AreEqual(ProjectArtifactState.New, item.State);

            ITestSequenceReport report = project.AddTestSequenceReport("TS1_12.07.13");
            Assert.AreEqual(ProjectArtifactState.New, report.State);

            // The output hangs off the report rather than the project, which gives a third branch
            // whose leaf must also be saved.
            ITestOutput output = report.AddTestOutput();
            Assert.AreEqual(ProjectArtifactState.New, output.State);

            // This single Commit on the root is the only save call, yet every artifact in all
            // three branches must move from New to Modified.
            project.Commit();
            Assert.AreEqual(ProjectArtifactState.Modified, project.State);
            Assert.AreEqual(ProjectArtifactState.Modified, group1.State);
            Assert.AreEqual(ProjectArtifactState.Modified, group2.State);
            Assert.AreEqual(ProjectArtifactState.Modified, testCase.State);
            Assert.AreEqual(ProjectArtifactState.Modified, testSequence.State);
            Assert.AreEqual(ProjectArtifactState.Modified, item.State);
            Assert.AreEqual(ProjectArtifactState.Modified, report.State);
            Assert.AreEqual(ProjectArtifactState.Modified, output.State);           
        }

        /// <summary>
        ///A test for Commit
        ///</summary>
        [TestMethod()]
        [Description(
            "NewState Saves Related Artifact On Dependent Artifact Commit")]
        public void SavesRelatedArtifactOnDependentCommitTest()
        {
            IProject project = repository.AddProject("Project1");           
            IGroup group = project.AddGroup("Group1");            
            ITestSequence testSequence = project.AddTestSequence("TS1");
            // Saving first makes the project, group and sequence Modified, so after the next two
            // adds only the test case and the item are New, and the item's commit can be observed
            // on them alone.
            project.Commit();
            
            ITestCase testCase = group.AddTestCase("TC1"); 
            Assert.AreEqual(ProjectArtifactState.New, testCase.State);

            ITestSequenceItem item = testSequence.AddTestSequenceItem(testCase);
            Assert.AreEqual(ProjectArtifactState.New, item.State);

            // The item is committed on its own; the asserts require the test case it references to
            // be saved along with it.
            item.Commit();
            Assert.AreEqual(ProjectArtifactState.Modified, testCase.State);
            Assert.AreEqual(ProjectArtifactState.Modified, item.State);
        }

        /// <summary>
        ///A test for Commit
        ///</summary>
        [DescriptionAttribute(
            "NewState Saves All Artifacts On Child Commit")]
        [TestMethod()]
        public void SavesAllArtifactsOnChildCommitTest() 
        {
            IProject project = repository.AddProject("Project1");
            IGroup group1 = project.AddGroup("Group1");
            ITestCase testCase = group1.AddTestCase("TC1"); 
            // Only the leaf is committed while the project and group are still New; the asserts
            // show the commit climbs to every ancestor of the test case.
            testCase.Commit();            
            Assert.AreEqual(ProjectArtifactState.Modified, project.State);
            Assert.AreEqual(ProjectArtifactState.Modified, testCase.State);
            Assert.AreEqual(ProjectArtifactState.Modified, group1.State);
        }

        /// <summary>
        ///A test for Commit
        ///</summary>
        [TestMethod()]
        [Description(
            "NewState Not Saves Dependent Artifact On Related Artifact Commit")]
        public void NotSavesDependentArtifactOnRelatedCommitTest()
        {
            IProject project = repository.AddProject("Project1");
            IGroup group = project.AddGroup("Group1");
            ITestSequence testSequence = project.AddTestSequence("TS1");
            // The setup matches the test above, so the two tests differ only in which artifact is
            // committed afterwards.
            project.Commit();

            ITestCase testCase = group.AddTestCase("TC1"); 
            Assert.AreEqual(ProjectArtifactState.New, testCase.State);

            ITestSequenceItem item = testSequence.AddTestSequenceItem(testCase);
            Assert.AreEqual(ProjectArtifactState.New, item.State);

            // Committing the test case instead of the item shows the dependency runs one way: the
            // test case becomes Modified while the item that references it stays New.
            testCase.Commit();
            Assert.AreEqual(ProjectArtifactState.Modified, testCase.State);
            Assert.AreEqual(ProjectArtifactState.New, item.State);
        }

        /// <summary>
        ///A test for Change
        ///</summary>
        [TestMethod()]
        [Description("Change method of NewState not changes State")]
        public void ChangeMethodNotChangesStateTest()
        {
            IProject project1 = repository.AddProject("Project1");
            // Changing a property of an unsaved project must not move it to Modified, because New
            // already marks it as needing a save.
            project1.Comment = "It's a good project";
            
            Assert.AreEqual(ProjectArtifactState.New, project1.State);
        }

        /// <summary>
        ///A test for Remove
        ///</summary>
        [DescriptionAttribute(
            "NewState Destroyes Permanently On Remove Method")]
        [TestMethod()]
        public void DestroyesPermanentlyOnRemoveMethodTest()
        {
            IProject project = repository.AddProject("Project1");
            Assert.AreEqual(ProjectArtifactState.New, project.State);

            IGroup group1 = project.AddGroup("Group1");
            Assert.AreEqual(ProjectArtifactState.New, group1.State);

            IGroup group2 = group1.AddGroup("Group2");
            Assert.AreEqual(ProjectArtifactState.New, group2.State);

            ITestCase testCase = group2.AddTestCase("TC1");
            Assert.AreEqual(ProjectArtifactState.New, testCase.State);

            ITestSequence testSequence = project.AddTestSequence("TS1");
            Assert.AreEqual(ProjectArtifactState.New, testSequence.State);

            ITestSequenceItem item = testSequence.AddTestSequenceItem(testCase);
            Assert.AreEqual(ProjectArtifactState.New, item.State);

            ITestSequenceReport report = project.AddTestSequenceReport("TS1_12.07.13");
            Assert.AreEqual(ProjectArtifactState.New, report.State);

            ITestOutput output = report.AddTestOutput();
            Assert.AreEqual(ProjectArtifactState.New, output.State);

            // Remove is called on the root only, while every artifact is still New; the asserts
            // require the whole tree, including the item, the report and its output, to end
            // Destroyed.
            project.Remove();
            Assert.AreEqual(ProjectArtifactState.Destroyed, project.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, group1.State); 
            Assert.AreEqual(ProjectArtifactState.Destroyed, group2.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, testCase.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, testSequence.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, item.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, report.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, output.State);
        }


        /// <summary>
        ///A test for Rollback
        ///</summary>
        [TestMethod()]
        [Description(
            "NewState Destroyes Permanently On Rollback Method")]
        public void DestroyesPermanentlyOnRollbackMethodTest()
        {
            IProject project = repository.AddProject("Project1");
            Assert.AreEqual(ProjectArtifactState.New, project.State);

            IGroup group1 = project.AddGroup("Group1");
            Assert.AreEqual(ProjectArtifactState.New, group1.State);

            IGroup group2 = group1.AddGroup("Group2");
            Assert.AreEqual(ProjectArtifactState.New, group2.State);

            ITestCase testCase = group2.AddTestCase("TC1");
            Assert.AreEqual(ProjectArtifactState.New, testCase.State);

            ITestSequence testSequence = project.AddTestSequence("TS1");
            Assert.AreEqual(ProjectArtifactState.New, testSequence.State);

            ITestSequenceItem item = testSequence.AddTestSequenceItem(testCase);
            Assert.AreEqual(ProjectArtifactState.New, item.State);

            ITestSequenceReport report = project.AddTestSequenceReport("TS1_12.07.13");
            Assert.AreEqual(ProjectArtifactState.New, report.State);

            ITestOutput output = report.AddTestOutput();
            Assert.AreEqual(ProjectArtifactState.New, output.State);

            // For a project that was never committed, Rollback must end the same way as Remove
            // above, with every artifact in the tree Destroyed.
            project.Rollback();
            Assert.AreEqual(ProjectArtifactState.Destroyed, project.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, group1.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, group2.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, testCase.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, testSequence.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, item.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, report.State);
            Assert.AreEqual(ProjectArtifactState.Destroyed, output.State);
        }

        /// <summary>
        /// MSTest runs this before every test method, so each test gets a new repository and no
        /// artifacts or states carry over between tests.
        /// </summary>
        [TestInitialize]
        public void SetUpProjectForTests()
        {
            // Each of the seven artifact types gets its own PamServiceMock instance rather than a
            // shared one, and the repository receives exactly these types.
            var mappings = new Dictionary<System.Type, IPamService>
            {
                { typeof(Project), new PamServiceMock() },
                { typeof(Group), new PamServiceMock() },
                { typeof(TestCase), new PamServiceMock() },
                { typeof(TestSequence), new PamServiceMock() },
                { typeof(TestSequenceItem), new PamServiceMock() },
                { typeof(TestSequenceReport), new PamServiceMock() },
                { typeof(TestOutput), new PamServiceMock() }
            };

            // This rebuilds the repository and stores it in the field that all tests read; without
            // this initializer the field would stay null and every test would fail on its first
            // Add call.
            repository = new ProjectRepository(mappings);
        }
    }
}
