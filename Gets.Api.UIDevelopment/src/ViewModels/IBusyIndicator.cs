/*
 * Declares a busy indicator that view models show while a long task runs and close when it ends;
 * it is also the state (message, percent) the task updates.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
    /// <summary>
    /// Public interface necessary to show and close the busy indicator.
    /// </summary>
    public interface IBusyIndicator : IBusyIndicatorState
    {
        /// <summary>
        /// Shows the busy indicator with its current message.
        /// </summary>
        void Show();

        /// <summary>
        /// Shows the busy indicator with the given message.
        /// </summary>
        void Show(string message);

        /// <summary>
        /// Closes the busy indicator.
        /// </summary>
        void Close();
    }
}
