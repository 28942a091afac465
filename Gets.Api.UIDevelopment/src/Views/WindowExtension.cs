/*
 * Flashes a window's caption and taskbar button once, to draw the user's eye to it before a
 * message box is shown over it (Win32 FlashWindow on the window's handle).
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Gets.Api.UIDevelopment.Views
{
    public static class WindowExtension
    {
        [DllImport("user32.dll", EntryPoint = "FlashWindow")]
        private static extern bool flashWindow(IntPtr handle, bool invert);

        public static void FlashWindow(this Window window)
        {
            flashWindow(new WindowInteropHelper(window).Handle, true);
        }
    }
}
