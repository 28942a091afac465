/*
 * Supplies the services a script runs with (settings, framework, device lifecycle manager,
 * assertion statistics and logger) by calling a delegate that the test assigns for each one. Every
 * property read calls its delegate again and nothing is cached, so a test can hand out a shared
 * instance, a fresh object each time, or count the reads. A delegate left unassigned makes its
 * property throw NullReferenceException when read.
 */
using System;
using Gets.Api.AutomatedProcedureDevelopment;
using Gets.BusinessLogic.HardwareManagement;
using Gets.BusinessLogic.TestExecutive.InternalApi;
using Gets.CrosscuttingConcerns;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.Mocks
{
    public class ScriptExecutionEnvironmentMock : IScriptExecutionEnvironment
    {
        /// <summary>
        /// Settings is the only property without an Ensures, so this delegate may return null and
        /// the null reaches the caller.
        /// </summary>
        public Func<ISettings> SettingsGetterMock;

        public Func<IGetsFramework> GetsFramworkGetterMock;

        public Func<IDeviceLifecycleManager> DeviceLifecycleManagerGetterMock;

        public Func<IAssertionStatisticCollector> AssertionStatisticGetterMock;

        public Func<ILogger> LoggerGetterMock;

        public ISettings Settings
        {
            get { return this.SettingsGetterMock(); }
        }

        public IGetsFramework GetsFramework
        {
            get
            {
                // When the contracts rewriter is active, a delegate that returns null fails this
                // postcondition instead of passing the null on. The same holds for the three
                // properties below.
                System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<IGetsFramework>() != null, "The result must not be null.");

                return this.GetsFramworkGetterMock();
            }
        }

        public IDeviceLifecycleManager DeviceLifecycleManager
        {
            get
            {
                System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<IDeviceLifecycleManager>() != null, "The result must not be null.");

                return this.DeviceLifecycleManagerGetterMock();
            }
        }

        public IAssertionStatisticCollector AssertionStatistic
        {
            get
            {
                System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<IAssertionStatisticCollector>() != null, "The result must not be null.");

                return this.AssertionStatisticGetterMock();
            }
        }

        public ILogger Logger
        {
            get
            {
                System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<ILogger>() != null, "The result must not be null.");

                return this.LoggerGetterMock();
            }
        }
    }
}
