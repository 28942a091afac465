/*
 * Records assertion notifications so tests can check what a listener forwarded to it. Both
 * callbacks require a non-null message and overwrite the success flag and severity with the latest
 * values. They also append the message to everything received so far. Tests may set the properties
 * directly to preset a state before a notification.
 */
using System;
using Gets.BusinessLogic.TestExecutive.InternalApi;
using Gets.Api.AutomatedProcedureDevelopment;
using System.Diagnostics.Contracts;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    /// <summary>
    /// Provides an assertion listener mock object
    /// </summary>
    public class AssertionListenerMock : IAssertionListener
    {
        /// <summary>
        /// Indicates whether last assertion has been succeeded        
        /// </summary>
        private bool _IsLastResultSucceeded;

        /// <summary>
        /// The message of the last assertion
        /// </summary>
        private string _Message;

        /// <summary>
        /// The assertion severity of the last assertion
        /// </summary>
        private AssertionSeverity _LastSeverityReceived;

        /// <summary>
        /// Constructor
        /// </summary>
        public AssertionListenerMock() 
        {
            // Starting Message as empty means a test that reads it before any notification gets an
            // empty string, not null, and appended text begins from empty.
            this.Message = string.Empty;
        }

        /// <summary>
        /// Gets or sets whether last assertion has succeeded
        /// </summary>
        public bool IsLastResultSucceeded
        {
            get { return this._IsLastResultSucceeded; }
            set { this._IsLastResultSucceeded = value; }
        }

        /// <summary>
        /// Gets or sets the message of the last assertion
        /// </summary>
        public string Message
        {
            get { return this._Message; }
            set { this._Message = value; }
        }

        /// <summary>
        /// Gets or sets the assertion severity of the last assertion
        /// </summary>
        public AssertionSeverity LastSeverityReceived
        {
            get { return this._LastSeverityReceived; }
            set { this._LastSeverityReceived = value; }
        }

        /// <summary>
        /// Represents an implementation of the AssertionFailed method
        /// </summary>
        /// <param name="message">The failed assertion message</param>
        /// <param name="severity">The assertion severity</param>        
        public void AssertionFailed(string message, AssertionSeverity severity)
        {
            // With Code Contracts, a null message fails this precondition with
            // ArgumentNullException before any state changes.
            Contract.Requires<ArgumentNullException>(message != null, "message");
            
            // Only the most recent call decides the flag, so a failure followed by a success reads
            // as succeeded.
            this.IsLastResultSucceeded = false;
            // Messages accumulate: after failures with "a" and then "b", Message is "ab", while
            // the flag and severity hold only the latest call.
            this.Message += message;
            this.LastSeverityReceived = severity;
            return;
        }

        /// <summary>
        /// Represents an implementation of the AssertionSucceeded method
        /// </summary>
        /// <param name="message">The succeeded assertion message</param>
        /// <param name="severity">The assertion severity</param>
        public void AssertionSucceeded(string message, AssertionSeverity severity)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            // Mirrors AssertionFailed except that the flag becomes true.
            this.IsLastResultSucceeded = true;
            this.Message += message;
            this.LastSeverityReceived = severity;
            return;
        }
    }
}
