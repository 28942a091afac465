/*
 * Overrides both dispatch methods of SynchronizationContext to call the callback directly on the
 * calling thread before returning. Code that raises events through this context therefore
 * completes synchronously, and a test can assert straight after the call.
 */
namespace Gets.UnitTests.Utils.Mocks
{
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;

    /// <summary>
    /// A class that represents a synchronization context.
    /// </summary>
    public class SynchronizationContextMock : SynchronizationContext
    {
        /// <summary>
        /// Dummy override of Post
        /// </summary>
        /// <param name="d">the method to post</param>
        /// <param name="state">state to post</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void Post(SendOrPostCallback d, object state)
        {
            // The base Post queues work to the thread pool; this one runs the callback at once and
            // lets any exception reach the poster.
            d(state);
        }

        /// <summary>
        /// Dummy override of Send
        /// </summary>
        /// <param name="d">the method to send</param>
        /// <param name="state">state to send</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void Send(SendOrPostCallback d, object state)
        {
            d(state);
        }
    }
}
