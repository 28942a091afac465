/*
 * Provides application-level test doubles for view-model tests. The static Create builds a real
 * Application from fresh execution, device, logger and user-interaction mocks. An instance holds
 * mocks of the same kinds and exposes each one twice: through an interface-typed property for the
 * code under test, and through a typed property so a test can inspect the concrete mock
 * afterwards.
 */
using Gets.BusinessLogic.ApplicationLogic;
using Gets.Presentation.ViewModels;
using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
using Gets.CrosscuttingConcerns;

namespace Gets.UnitTests.Presentation.ViewModels.Mocks
{
    public class ApplicationMock
    {
        #region Public Methods
        public static Application Create()
        {
            return new Application(new ExecutionManagerMock(), new DeviceManagerMock(), new LoggerMock(), new UserInteractionMock());
        }
        #endregion

        #region ctor
        public ApplicationMock()
        {
            ExecutionManagerMock = new ExecutionManagerMock();
            DeviceManagerMock = new DeviceManagerMock();
            // Logger reads LoggerToRet on every get, so a test that assigns a different LoggerMock
            // changes what Logger returns from then on.
            LoggerToRet = new LoggerMock();
            this.UserInteractionMock = new UserInteractionMock();
        }
        #endregion

        #region Public Properties
        public ILogger Logger
        {
            get { return LoggerToRet; }
        }

        internal LoggerMock LoggerToRet { get; set; }

        internal ExecutionManagerMock ExecutionManagerMock { get; private set; }

        internal DeviceManagerMock DeviceManagerMock { get; private set; }

        public IExecutionManager ExecutionManager
        {
            get { return ExecutionManagerMock; }
        }

        public TestCaseUnderDevelopment TestCaseUnderdevelopment
        {
            // Each get constructs a new TestCaseUnderDevelopment, so changes made through one read
            // are not seen through the next.
            get { return new TestCaseUnderDevelopment(); }
        }

        public IDeviceManager DeviceManager
        {
            get { return DeviceManagerMock; }
        }

        public IUserInteraction UserInteraction
        {
            get { return this.UserInteractionMock; }
        }

        public UserInteractionMock UserInteractionMock { get; private set; }

        #endregion
    }
}
