/*
 * Checks that a composite assertion listener forwards both failed and succeeded notifications to a
 * sub listener added through AddSubListener. Each test registers one mock and presets its result
 * flag to the opposite of the expected outcome. It then sends the notification through the
 * IAssertionListener interface and reads the flag back.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.BusinessLogic.TestExecutive.InternalApi;
using Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi
{
    /// <summary>
    /// Provides unit tests for CompositeAssertionListener class
    /// </summary>
    [TestClass]
    public class CompositeAssertionListenerTest
    {
        /// <summary>
        /// Simulate assertion failed notification and checks whether listener use a sub listener to log given failed assertion        
        /// </summary>
        [TestMethod]
        public void AssertionFailedTest()
        {            
            CompositeAssertionListener compositeListener = new CompositeAssertionListener();
            const string Message = "";
            const Api.AutomatedProcedureDevelopment.AssertionSeverity Severity = Api.AutomatedProcedureDevelopment.AssertionSeverity.UTA700;
            AssertionListenerMock subListener = new AssertionListenerMock();
            compositeListener.AddSubListener(subListener);
            // Presetting the flag to true means only a forwarded failure can turn it false; a
            // composite that dropped the call would leave it true and fail the assert.
            subListener.IsLastResultSucceeded = true;
            ((IAssertionListener)compositeListener).AssertionFailed(Message, Severity);
            Assert.IsFalse(subListener.IsLastResultSucceeded);
        }

        /// <summary>
        /// Simulate an assertion succeeded notification and checks whether all sub listeners log given succeeded assertion
        /// </summary>
        [TestMethod]
        public void AssertionSucceededTest()
        {
            CompositeAssertionListener compositeListener = new CompositeAssertionListener();
            const string Message = "";
            const Api.AutomatedProcedureDevelopment.AssertionSeverity Severity = Api.AutomatedProcedureDevelopment.AssertionSeverity.UTA700;
            AssertionListenerMock subListener = new AssertionListenerMock();
            compositeListener.AddSubListener(subListener);
            // Starts from false so the later true can only come from the forwarded success
            // notification.
            subListener.IsLastResultSucceeded = false;
            ((IAssertionListener)compositeListener).AssertionSucceeded(Message, Severity);
            Assert.IsTrue(subListener.IsLastResultSucceeded);
        }
    }
}
