/*
 * Stand-in for Xceed.Wpf.Toolkit.MessageBox (Extended WPF Toolkit), which no package registry
 * here serves; compiled only into the net10.0-windows build of Gets.Api.UIDevelopment. It holds the
 * one member MessageBoxUserInteraction calls and hands it on to System.Windows.MessageBox.
 */
namespace Xceed.Wpf.Toolkit
{
    using System.Windows;

    internal static class MessageBox
    {
        public static MessageBoxResult Show(Window owner, string messageText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(owner, messageText, caption, button, icon);
        }
    }
}
