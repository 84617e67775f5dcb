/*
 * Declares user32.dll entry points and the message codes sent with them: FindWindow finds a
 * top-level window by class or title, FindWindowEx walks its child windows, GetWindowText reads a
 * title, and SendMessage delivers a close or a button click.
 */
using System;
using System.Runtime.InteropServices;

namespace AccountingProject
{
    /// <summary>
    /// The user32 calls used to find and close the dialogs that bank web pages open in the
    /// embedded browser.
    /// </summary>
    public static class NativeWIN32
    {
        /// <summary>
        /// Sent with SC_CLOSE as wParam, WM_SYSCOMMAND closes a window the way its system menu's
        /// Close item does.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_CLOSE = 0xF060;
        public const int BM_CLICK = 0x00F5;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct STRINGBUFFER
        {
            /// <summary>
            /// The inline buffer holds 256 characters including the terminator, so maxCount should
            /// not exceed 256.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szText;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, IntPtr windowTitle);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, out STRINGBUFFER text, int maxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
    }
}
