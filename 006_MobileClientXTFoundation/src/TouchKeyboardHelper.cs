/*
 * Opens and closes the Windows touch keyboard: opening starts the TabTip executable, and closing
 * finds its window and posts a system close command. Both public methods do nothing unless
 * IsOnScreenKeyboard is true, and both swallow any exception, so a failure has no visible effect.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using NLog;

namespace MobileClientXT.Foundation
{
    public class TouchKeyboardHelper
    {
        #region DLLImport

        [System.Runtime.InteropServices.DllImportAttribute("user32.dll", EntryPoint = "FindWindow")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [System.Runtime.InteropServices.DllImportAttribute("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);

        #endregion DLLImport

        #region constants

        /// <summary>
        /// WM_SYSCOMMAND carrying SC_CLOSE asks a window to close as if Close had been chosen from
        /// its system menu.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_CLOSE = 0xF060;

        #endregion constants

        #region properties

        /// <summary>
        /// Defaults to false, so both methods stay inactive until a caller sets it.
        /// </summary>
        public static bool IsOnScreenKeyboard
        {
            get;
            set;
        }

        private static string onScreenKeyboardPath = null;
        /// <summary>
        /// An assigned path is used as is; assigning null or empty makes the next get work the path
        /// out again.
        /// </summary>
        public static string OnScreenKeyboardPath
        {
            get
            {
                // First tries Program Files\Common Files\Microsoft Shared\ink\TabTip.exe on the
                // system drive; if that file is absent it falls back to TabTip32.exe under
                // CommonProgramFiles without checking that it exists. The result is cached.
                if(string.IsNullOrEmpty(onScreenKeyboardPath))
                {
                    onScreenKeyboardPath = System.IO.Path.Combine( Path.GetPathRoot(Environment.SystemDirectory), @"Program Files", @"Common Files", @"Microsoft Shared", @"ink", "TabTip.exe");
                    FileInfo info = new FileInfo(onScreenKeyboardPath);
                    if (!info.Exists)
		            {
                        onScreenKeyboardPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"Microsoft Shared", @"ink", "TabTip32.exe");
		            }
                }
                return onScreenKeyboardPath;
            }
            set
            {
                onScreenKeyboardPath = value;
            }
        }

        #endregion properties

        #region public methods

        public static void CloseOnScreenKeyboard()
        {
            if (IsOnScreenKeyboard)
            {
                try
                {
                    int intKeyboardHandle;
                    // Looks up the keyboard window by its class name; a result of 0 means no such
                    // window, and then nothing is sent.
                    intKeyboardHandle = FindWindow("IPTIP_Main_Window", "");
                    if (intKeyboardHandle > 0)
                    {
                        SendMessage(intKeyboardHandle, WM_SYSCOMMAND, SC_CLOSE, 0);
                    }

                }
                catch { }
            }
        }

        public static void OpenOnScreenKeyboard()
        {
            if (IsOnScreenKeyboard)
            {
                try
                {
                    // Launches the executable at OnScreenKeyboardPath; an exception, for example
                    // from a missing file, is caught and ignored.
                    Process.Start(OnScreenKeyboardPath);
                }
                catch { }
            }
        }

        #endregion public methods
    }
}
