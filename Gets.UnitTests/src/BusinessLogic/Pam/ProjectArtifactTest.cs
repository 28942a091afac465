/*
 * Tests of the project model that ProjectRepository builds over fake storage services, one per
 * artifact type. Each test starts from the fixture built in SetUpProjectForTests, a loaded
 * "Project1" with one group of two test cases and one sequence, and drives names, property values
 * and events through the public interfaces. A test passes either by throwing PamException, as its
 * ExpectedException attribute demands, or by asserting on values and on flags set inside event
 * handlers. Tests that change a fake's tables do so before fetching the artifacts meant to read
 * them.
 */
namespace Gets.UnitTests.BusinessLogic.Pam {
    using Gets.BusinessLogic.Pam;
    using Gets.BusinessLogic.Pam.InternalApi;
    using Gets.UnitTests.BusinessLogic.Pam.Mocks;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using System.ComponentModel;

    [TestClass]
    public class ProjectArtifactTest
    {
        private IProjectRepository repository = null;
        private PamServiceMock projectPamService = null;
        private PamServiceMock groupPamService = null;
        private PamServiceMock tcPamService = null;
        private PamServiceMock tsService = null;
        private PamServiceMock itemService = null;
        private IProject project;

        [TestInitialize]
        public void SetUpProjectForTests()
        {
            // Each fake is registered under the model type it serves, while its
            // QueryArtifactIdsField is keyed by the host type: ProjectRepository for projects,
            // Project for groups and sequences, Group for test cases.
            Dictionary<Type, IPamService> repositories = new Dictionary<Type, IPamService>();

            projectPamService = new PamServiceMock();
            // "Project1" is the id LoadProject asks for at the end of setup.
            projectPamService.QueryArtifactIdsField.Add(typeof(ProjectRepository), new List<String> { "Project1" });
            repositories.Add(typeof(Project), projectPamService);

            groupPamService = new PamServiceMock();
            groupPamService.QueryArtifactIdsField.Add(typeof(Project), new List<String> { "Group1" });
            repositories.Add(typeof(Group), groupPamService);


            tcPamService = new PamServiceMock();
            // With simple loading every test case gets Status New.
            tcPamService.SimplePropertiesForLoading.Add("Status", TestCaseStatus.New);
            // Two ids, so tests can take the first and second test case of the group.
            tcPamService.QueryArtifactIdsField.Add(typeof(Group), new List<String> { "TestCase1", "TestCase2" });
            repositories.Add(typeof(TestCase), tcPamService);

            tsService = new PamServiceMock();
            tsService.QueryArtifactIdsField.Add(typeof(Project), new List<String> { "Sequence1" });
            repositories.Add(typeof(TestSequence), tsService);

            // The item, report and output fakes list no ids, so QueryArtifactIds returns an empty
            // array for any host.
            itemService = new PamServiceMock();
            repositories.Add(typeof(TestSequenceItem), itemService);

            var reportsPamService = new PamServiceMock();
            repositories.Add(typeof(TestSequenceReport), reportsPamService);

            var trPamService = new PamServiceMock();
            repositories.Add(typeof(TestOutput), trPamService);

            repository = new ProjectRepository(repositories);
            project = repository.LoadProject("Project1");
        }

        [TestMethod]
        [ExpectedException(typeof(PamException))]
        [Description("Renaming throws on white spaces")]
        public void RenameThrowsOnWhiteSpacesTest() {
            // A name made only of spaces must throw PamException.
            project.Name = "     ";
        }

        [TestMethod]
        [Description("Renaming throws on invalid char")]
        [ExpectedException(typeof(PamException))]
        public void RenameThrowsOnInvalidCharsTest() {
            // A name containing '*' must throw PamException.
            project.Name = "MyStar*";
        }

        [TestMethod]
        [ExpectedException(typeof(PamException))]
        [Description("Renaming throws on same name of test case")]
        public void RenameThrowsOnSameNameTest() {
            // Per-artifact loading gives each test case the name Register stored for it,
            // "TestCase1" and "TestCase2"; the shared simple table would give both the last
            // registered id.
            tcPamService.UseSimpleLoading = false;
            ITestCase testCase1 = project.Groups.First().TestCases.First();
            ITestCase testCase2 = project.Groups.First().TestCases.Skip(1).First();
            // The first case is moved to "TestCase3", and then the second case is given the first
            // case's current name "TestCase3"; the test expects PamException from these renames.
            testCase1.Name = "TestCase3";
            testCase2.Name = testCase1.Name;
        }

        [TestMethod]
        [Description("Load the some properties Author, CreationDate, LastModificationDate")]
        public void LoadSomePropertiesTest() {
            // These entries go into the shared simple table after setup but before the first test
            // case is fetched, so the values read below come from them.
            tcPamService.SimplePropertiesForLoading.Add("Author", "Jane Sample");
            tcPamService.SimplePropertiesForLoading.Add("CreationDate", DateTime.Now);
            tcPamService.SimplePropertiesForLoading.Add("LastModificationDate", DateTime.Now);
            tcPamService.SimplePropertiesForLoading.Add("ScriptBody", "Call AP");
            ITestCase testCase1 = project.Groups.First().TestCases.First();
            Assert.IsNotNull(testCase1.Author);
            // These lines pass as long as reading the properties does not throw.
            Assert.IsNotNull(testCase1.CreationDate.ToString());
            Assert.IsNotNull(testCase1.LastModificationDate.ToString());
            Assert.IsNotNull(testCase1.ToString());
            Assert.IsNotNull(testCase1.ScriptBody);
            // Any item loaded through the item fake now reads IsSkipped as true.
            itemService.SimplePropertiesForLoading.Add("IsSkipped", true);
            // The item is built directly: a SynchronizedState over a StateProvider, with the
            // repository cast to both IServiceProvider and IProjectArtifactFactory, and a fresh
            // ModifiedPropertiesStorage.
            TestSequenceItem item1 = new TestSequenceItem(project.TestSequences.First() as TestSequence, testCase1 as TestCase,
                                                            new Gets.BusinessLogic.Pam.States.SynchronizedState(new Gets.BusinessLogic.Pam.States.StateProvider((Gets.BusinessLogic.Pam.IServiceProvider)repository, (IProjectArtifactFactory)repository),
                                                            (Gets.BusinessLogic.Pam.IServiceProvider)repository, new Gets.BusinessLogic.Pam.States.ModifiedPropertiesStorage()));
            Assert.IsTrue(item1.IsSkipped);
        }


        [TestMethod]
        [ExpectedException(typeof(PamException))]
        [Description("SetValue throws on invalid type of CreationDate")]
        public void SetValueThrowsOnInvalidTypeTest() {
            // A string stored where CreationDate expects a date; the test expects PamException
            // once the value is loaded or read.
            tcPamService.SimplePropertiesForLoading.Add("CreationDate", "Invalidtype");
            ITestCase testCase1 = project.Groups.First().TestCases.First();
            testCase1.CreationDate.ToString();
        }

        [TestMethod]
        [ExpectedException(typeof(PamException))]
        [Description("SetValue throws on unknown property")]
        public void SetValueThrowsOnUnknownPropertyTest() {
            IPropertiesProvider testCase1 = project.Groups.First().TestCases.First() as IPropertiesProvider;
            // Setting a property the test case does not know must throw PamException.
            testCase1.SetValue("UnknownProperty", DateTime.Now);
        }

        [TestMethod]
        [Description("GetValue throws on unknown property")]
        [ExpectedException(typeof(PamException))]
        public void GetValueThrowsOnUnknownPropertyTest() {
            IPropertiesProvider testCase1 = project.Groups.First().TestCases.First() as IPropertiesProvider;
            // Reading a property the test case does not know must throw PamException.
            testCase1.GetValue("UnknownProperty");
        }

        [TestMethod]
        [Description("Checks that the event is occured")]
        public void OccursEventTest() {
            bool stateChangedOccured = false;
            bool propertyChangedOccured = false;
            ITestCase testCase1 = project.Groups.First().TestCases.First();
            // Both handlers check the sender, so only events raised by testCase1 itself count.
            testCase1.StateChanged += (object sender, EventArgs args) => {
                if (sender == testCase1)
                    stateChangedOccured = true;
            };
            testCase1.PropertyChanged += (object sender, PropertyChangedEventArgs args) => {
                if (sender == testCase1)
                    propertyChangedOccured = true;
            };
            // A single rename must raise both StateChanged and PropertyChanged on the test case.
            testCase1.Name = "New name";
            Assert.IsTrue(stateChangedOccured);
            Assert.IsTrue(propertyChangedOccured);
        }

        [TestMethod]
        [Description("Checks that the event is occured of evaluated property on Parent")]
        public void OccursEventOnParentTest() {
            bool propertyChangedOccured = false;
            ITestCase testCase1 = project.Groups.First().TestCases.First();
            // FullPath depends on the case's ancestors, so renaming the project two levels up must
            // raise PropertyChanged for "FullPath" on the test case.
            testCase1.PropertyChanged += (object sender, PropertyChangedEventArgs args) => {
                if (sender == testCase1 && args.PropertyName == "FullPath")
                    propertyChangedOccured = true;
            };
            project.Name = "New name";
            Assert.IsTrue(propertyChangedOccured);
        }

        [TestMethod]
        [Description("Checks that the event is occured of evaluated property on Child")]
        public void OccursEventOnChildTest() {
            bool propertyChangedOccured = false;
            ITestSequenceReport report;
            ITestOutput testOutput;
            report = project.AddTestSequenceReport("SomeReport");
            testOutput = report.AddTestOutput();
            // The report's "EndTime" follows its outputs, so setting EndTime on a child output
            // must raise PropertyChanged for "EndTime" on the report.
            report.PropertyChanged += (object sender, PropertyChangedEventArgs args) => {
                if (sender == report && args.PropertyName == "EndTime")
                    propertyChangedOccured = true;
            };
            testOutput.EndTime = DateTime.Now;
            // StartTime is set to the same value as EndTime, leaving the output with a zero-length
            // run.
            testOutput.StartTime = testOutput.EndTime;
            Assert.IsTrue(propertyChangedOccured);
        }



    }
}
