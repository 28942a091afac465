/*
 * Stand-in for WPF's System.Windows.Input.CommandManager, compiled only into the net10.0 build of
 * Gets.Api.UIDevelopment (where WPF is absent), so the relay commands' view models run here.
 * It holds the one member the commands use: the RequerySuggested event, a plain static event.
 * WPF raises it when the input system asks commands to requery; nothing here does.
 */
namespace System.Windows.Input
{
    internal static class CommandManager
    {
        public static event EventHandler RequerySuggested;
    }
}
