/*
 * Checks that a test output recorded under a sequence report starts New, becomes Synchronized on
 * commit, and becomes Changed when its TestProperties collection is edited. Setup creates a new
 * project with empty mock services, then a report and one output under that report.
 */
namespace Gets.UnitTests.BusinessLogic.Pam
{
    using System;
    using System.Collections.Generic;
    using Gets.BusinessLogic.Pam;
    using Gets.BusinessLogic.Pam.InternalApi;
    using Gets.UnitTests.BusinessLogic.Pam.Mocks;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// TestOutputTest test the test output
    /// </summary>
    [TestClass]
    public class TestOutputTest
    {
        /// <summary>
        /// The test output.
        /// </summary>
        private ITestOutput testOutput;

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

            // If the repository returns some other type, "as" yields null, and the next line then
            // fails with NullReferenceException.
            var targetProject = repository.AddProject("FirstProject") as Project;
            var testOutputRep = targetProject.AddTestSequenceReport("Report");
            testOutput = testOutputRep.AddTestOutput();
        }

        /// <summary>
        /// If test properties change the var so the state should be in Changed.
        /// </summary>
        [TestMethod]
        public void TestPropertiesChangeTheStateTest()
        {
            Assert.AreEqual(ProjectArtifactState.New, testOutput.State);
            testOutput.Commit();
            Assert.AreEqual(ProjectArtifactState.Synchronized, testOutput.State);
            // Only the collection's contents change here, with no property assigned, and that
            // alone must move the output from Synchronized to Changed.
            testOutput.TestProperties.Add("Revision", "MyFirstRelease");
            Assert.AreEqual(ProjectArtifactState.Changed, testOutput.State); 
        }
    }
}
