/*
 * Runs one test against the results store: it registers a parent project, adds a test-sequence
 * report under it, and checks that the report is listed in the shared PamDataSource and that its
 * report.xml file appears on disk. It then adds a test output under that report and updates the
 * output's custom properties. The order matters because each step uses the properties object
 * registered in the step before it as its parent. After each test, the shared data and the loaded
 * MSBuild projects are cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gets.BusinessLogic.Pam.InternalApi;
using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
using Gets.UnitTests.BusinessLogic.Pam.InternalApi.Mocks;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Microsoft.Build.Evaluation;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.BusinessLogic.Pam.InternalApi
{
    /// <summary>
    /// MSTest copies the input data folder into the test run directory, so the relative repository
    /// paths below point to the deployed copies.
    /// </summary>
    [TestClass]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\")]
    public class TestSequenceReportServiceTest
    {
        /// <summary>
        /// Both paths are relative, so they are resolved against the test run's working directory.
        /// </summary>
        private const string repositoryPath = @"Repository\Projects";
        private const string resultsPath = @"Repository\Results"; 

        private readonly ProjectService projectService =
            new ProjectService(new SettingsSectionMock().FillFromDirectory(repositoryPath), repositoryPath, new LoggerMock());

        /// <summary>
        /// The report service writes report folders under resultsPath.
        /// </summary>
        private readonly TestSequenceReportService reportService = new TestSequenceReportService(resultsPath, 5);
        private readonly TestOutputService outputService = new TestOutputService();

        [TestMethod]
        [Description("Checks whether Add method add the new test sequence report to Parent project")]
        public void AddTestSequenceReportTest()
        {
            //Arrange
            var parentProps = new PropertiesProviderMock();
            // Registers the parent project with a null first argument, so Add below has a
            // registered project to attach the report to.
            projectService.Register(null, "Pressure 2051", parentProps);

            var tseqReportProps = new PropertiesProviderMock();
            var runUser = "Ivan Ivanich";

            // The minute suffix changes the name between runs; a run at minute 37 gives "All
            // project tests_37".
            var testSequenceName = "All project tests_" + DateTime.Now.Minute;
            tseqReportProps.SetValue("Name",testSequenceName);
            tseqReportProps.SetValue("RunUser", runUser);
            tseqReportProps.SetValue("StartTime", DateTime.Now);
            tseqReportProps.SetValue("EndTime", DateTime.Now);
            tseqReportProps.SetValue("TestSequencePath", "Pressure 2051"+ "\\" + "All project tests");
            tseqReportProps.SetValue("Comment", "This is comment");
            tseqReportProps.SetValue("Station", "TestStation");
            tseqReportProps.SetValue("Published", false);

            // Confirms the report and its file do not exist before Add, so the later checks prove
            // that Add created them.
            CollectionAssert.DoesNotContain(PamDataSource.TestSequenceReports.Keys, tseqReportProps);
            Assert.IsFalse(File.Exists(Path.Combine(resultsPath, "Pressure 2051", testSequenceName, "report.xml")));

            //Act
            reportService.Add(parentProps, tseqReportProps, new List<IPropertiesProvider>());

            //Assert
            CollectionAssert.Contains(PamDataSource.TestSequenceReports.Keys, tseqReportProps);
            // Expected file: Repository\Results, then the project name, then the sequence name,
            // then report.xml.
            Assert.IsTrue(File.Exists(Path.Combine(resultsPath, "Pressure 2051", testSequenceName, "report.xml")));


            //ARRANGE
            var testOutputProperties = new PropertiesProviderMock();
            testOutputProperties.SetValue("Name", "Damping");
            testOutputProperties.SetValue("ExecutionState", "Completed");
            testOutputProperties.SetValue("Result", "Pass");
            testOutputProperties.SetValue("StartTime", DateTime.Now);
            testOutputProperties.SetValue("EndTime", DateTime.Now);
            testOutputProperties.SetValue("TestCasePath", "Pressure 2051" + "\\" + "Analog output" + "\\" + "Damping");
            testOutputProperties.SetValue("LogFilePath", "mylog.log");
            testOutputProperties.SetValue("Comment", "This is comment");
            testOutputProperties.SetValue("Station", "TestStation");
            testOutputProperties.SetValue("Published", false);
            testOutputProperties.SetCustomProperties(new Dictionary<string, object> { { "Revision", "Release1"}, {"SrsRevision", "A" } });

            // The report properties registered above are the parent here, so this call must come
            // after the report Add.
            outputService.Add(tseqReportProps, testOutputProperties, new List<IPropertiesProvider>());
            // Replaces the custom set: Revision changes to NewRev, SrsRevision is dropped and a
            // new key is added.
            testOutputProperties.SetCustomProperties(new Dictionary<string, object> { { "Revision", "NewRev" }, { "HwRevesion", "B" } });

            //ACT
            outputService.Update(testOutputProperties, new[] { "CustomProperties" });

            //ASSERT
            CollectionAssert.Contains(PamDataSource.TestOutputs.Keys, testOutputProperties);

        }

        [TestCleanup]
        public void TearDown()
        {
            // The global MSBuild project collection is shared by the whole process, so it is
            // emptied to keep projects loaded in one test out of the next.
            ProjectCollection.GlobalProjectCollection.UnloadAllProjects();
            // PamDataSource is static and shared, so it is cleared to stop one test's reports and
            // outputs from reaching later tests.
            PamDataSource.Clear();
        }
    }
}
