/*
 * Declares the state that drives a busy indicator while a task runs: the message to show, how far
 * the task has progressed as a percentage, and whether the progress is indeterminate.
 */
#region

using System;

#endregion

namespace Gets.Api.UIDevelopment.ViewModels
{
    /// <summary>
    /// Public interface necessary to control the busy indicator.
    /// </summary>
    public interface IBusyIndicatorState
    {
        /// <summary>
        /// Message to be displayed with the busy indicator.
        /// </summary>
        String Message { get; set; }

        /// <summary>
        /// Percentage progress made on the executing asynch task.
        /// To be used by the UI to render a progress bar.
        /// </summary>
        Double ProgressPercent { get; set; }
        /// <summary>
        /// Settable flag for the UI, kept next to ProgressPercent; how the two interact is left to
        /// the implementation.
        /// </summary>
        bool IsIndeterminate { get; set; }
    }
}
