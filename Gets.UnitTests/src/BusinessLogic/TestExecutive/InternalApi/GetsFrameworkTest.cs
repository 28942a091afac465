/*
 * Checks that the framework object rejects a null device repository and exposes the assert, device
 * repository, logger and runtime storage it is built with. It also checks that construction
 * rebinds the static facades Assert, Log, Devices and Test to the framework's own instances. Each
 * facade test first binds a separate default instance, then constructs the framework and calls the
 * facade. A call counter on the instance passed to the constructor proves that the facade now
 * routes there. The facades are static and shared by every test in the process, so each test binds
 * its own default first and the outcome does not depend on test order.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.Api.AutomatedProcedureDevelopment;
using Gets.CrosscuttingConcerns;
using Gets.BusinessLogic.TestExecutive.InternalApi;
using Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks;
using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Assert = Microsoft.VisualStudio.TestTools.UnitTesting.Assert;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi
{
    /// <summary>
    /// Provides unit tests for GetsFramework class
    /// </summary>
    [TestClass]
    public class GetsFrameworkTest
    {
        #region Construction

        /// <summary>
        /// Simulate framework construction with incorrect assert and checks whether an exception is thrown
        /// </summary>
        [TestMethod]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target", Justification = "This is the test purpose local variable.")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "It is acceptable to skip disposing of the mock objects.")]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void GetsFrameworkThrowsOnNullReferenceTest()
        {            
            // Only the device repository argument is null, so the expected ArgumentNullException
            // checks that this argument is validated; the local is never read because construction
            // is expected to throw.
            IGetsFramework target = new GetsFramework(new AssertMock(), null, new LoggerMock());
        }

        /// <summary>
        /// Simulate framework construction and checks whether an assert is returned as its property value
        /// </summary>
        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "It is acceptable to skip disposing of the mock objects.")]
        public void AssertDoesNotReturnNullReferenceTest()
        {
            // All three collaborators are mocks; this test only needs a non-null Assert back, not
            // the same instance.
            IGetsFramework target = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());
            Assert.IsNotNull(target.Assert, "The assert must not be null");
        }

        /// <summary>
        /// Simulate framework construction and checks whether a device repository is returned as its property value
        /// </summary>        
        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "It is acceptable to skip disposing of the mock objects.")]
        public void DeviceRepositoryDoesNotReturnNullReferenceTest()
        {
            IGetsFramework target = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());
            Assert.IsNotNull(target.DevicesRepository, "The device repository must not be null");
        }

        /// <summary>
        /// Simulate framework construction and checks whether a runtime storage is returned as its property value
        /// </summary>        
        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "It is acceptable to skip disposing of the mock objects.")]
        public void RuntimeStorageDoesNotReturnNullReferenceTest()
        {
            IGetsFramework target = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());
            // RuntimeStorage is cast to IDictionary<string, object> before the null check, so its
            // run-time type must also implement that interface or the cast throws.
            Assert.IsNotNull(((IDictionary<string, object>)target.RuntimeStorage), "The runtime storage must not be null");
        }

        /// <summary>
        /// Simulate framework construction and checks whether a logger is returned as its property value
        /// </summary>        
        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "It is acceptable to skip disposing of the mock objects.")]
        public void LoggerDoesNotReturnNullReferenceTest()
        {
            IGetsFramework target = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());
            Assert.IsNotNull(target.Logger, "The logger must not be null");
        }

        #endregion

        #region Initialization of the static facades

        /// <summary>
        /// Simulate framework construction, prepare the Assert static class and check whether an assert is initialized.        
        /// </summary>
        [TestMethod]
        public void GetsFrameworkInitializesStaticAssertTest()
        {
            // Two distinct mocks are needed: defaultAssert is what the facade points to before
            // construction, and assert is what it must point to afterwards.
            IAssert defaultAssert = new AssertMock();
            IAssert assert = new AssertMock();
            IDeviceRepository deviceRepository = new DeviceRepositoryMock();
            ILogger logger = new LoggerMock();

            // Prepare the static instance            
            Gets.Api.AutomatedProcedureDevelopment.Assert.Bind(defaultAssert);
            
            // Constructing the framework is the step under test: it must replace the facade's
            // earlier binding with this assert.
            IGetsFramework target = new GetsFramework(assert, deviceRepository, logger);
            Assert.AreSame(assert, target.Assert);

            // The baseline is read after construction, so any calls the constructor made on the
            // mock do not affect the comparison.
            int countOfPreviousCalls = ((AssertMock)assert).Calls;
            // The compared values 0 and 0 are arbitrary; only the count matters, which must rise
            // by exactly one on assert and not on defaultAssert.
            Gets.Api.AutomatedProcedureDevelopment.Assert.AreEqual<int>(0, 0, string.Empty, AssertionSeverity.UTA500);
            Assert.AreEqual<int>(countOfPreviousCalls + 1, ((AssertMock)assert).Calls);
        }

        /// <summary>
        /// Simulate framework construction, prepare the Log static class and check whether a logger is initialized.        
        /// </summary>
        [TestMethod]
        public void GetsFrameworkInitializesStaticLogTest()
        {
            // defaultLogger and logger are separate mocks, so a Debug call counted on logger can
            // only have come through the rebound Log facade.
            ILogger defaultLogger = new LoggerMock();
            IAssert assert = new AssertMock();
            IDeviceRepository deviceRepository = new DeviceRepositoryMock();
            ILogger logger = new LoggerMock();

            // Prepare the static instance            
            Gets.Api.AutomatedProcedureDevelopment.Log.Bind(defaultLogger);

            IGetsFramework target = new GetsFramework(assert, deviceRepository, logger);
            Assert.AreSame(logger, target.Logger);

            // Taking the baseline after construction excludes any Debug calls the constructor
            // makes; the facade call must add exactly one.
            int countOfPreviousCalls = ((LoggerMock)logger).CountOfDebugMethodCalls;                        
            Gets.Api.AutomatedProcedureDevelopment.Log.Debug(string.Empty);
            Assert.AreEqual<int>(countOfPreviousCalls + 1, ((LoggerMock)logger).CountOfDebugMethodCalls);
        }

        /// <summary>
        /// Simulate framework construction, prepare the Devices static class and check whether a device repository is initialized.        
        /// </summary>
        [TestMethod]
        public void GetsFrameworkInitializesStaticDeviceRepositoryTest()
        {
            // Same pattern as the assert and log tests: a default repository is bound first so the
            // check proves rebinding, not just a first binding.
            IDeviceRepository defaultRepository = new DeviceRepositoryMock();
            IAssert assert = new AssertMock();
            IDeviceRepository deviceRepository = new DeviceRepositoryMock();
            ILogger logger = new LoggerMock();

            // Prepare the static instance            
            Gets.Api.AutomatedProcedureDevelopment.Devices.Bind(defaultRepository);

            IGetsFramework target = new GetsFramework(assert, deviceRepository, logger);
            Assert.AreSame(deviceRepository, target.DevicesRepository);

            int countOfPreviousCalls = ((DeviceRepositoryMock)deviceRepository).Calls;
            // Find<object>(0) is used only to produce one call on the repository; its return value
            // is ignored.
            Gets.Api.AutomatedProcedureDevelopment.Devices.Find<object>(0);
            Assert.AreEqual<int>(countOfPreviousCalls + 1, ((DeviceRepositoryMock)deviceRepository).Calls);
        }

        /// <summary>
        /// Simulate framework construction, prepare the Test static class and check whether a test infrastructure is initialized.        
        /// </summary>
        [TestMethod]
        public void GetsFrameworkInitializesStaticTestInfrastructureTest()
        {
            // Test.Bind takes properties, data and a logger; the two empty default dictionaries
            // are what the framework must replace.
            IDictionary<string, object> defaultTestProperties = new Dictionary<string, object>();
            IDictionary<string, object> defaultTestData = new Dictionary<string, object>();
            IAssert assert = new AssertMock();
            IDeviceRepository deviceRepository = new DeviceRepositoryMock();
            ILogger logger = new LoggerMock();

            // Prepare the static instance            
            Gets.Api.AutomatedProcedureDevelopment.Test.Bind(defaultTestProperties, defaultTestData, logger);

            // The framework must bind Test.Properties and Test.Data to its own TestProperties and
            // RuntimeStorage, so RuntimeStorage and Test.Data end up as one dictionary object.
            IGetsFramework target = new GetsFramework(assert, deviceRepository, logger);
            // AreSame compares references, so two separate empty dictionaries would fail even
            // though their contents match.
            Assert.AreSame((IDictionary<string, object>)target.TestProperties, (IDictionary<string, object>)Gets.Api.AutomatedProcedureDevelopment.Test.Properties);
            Assert.AreSame((IDictionary<string, object>)target.RuntimeStorage, (IDictionary<string, object>)Gets.Api.AutomatedProcedureDevelopment.Test.Data);            
        }


        #endregion
    }
}
