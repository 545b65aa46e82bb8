/*
 * Wraps the user32 RegisterHotKey and UnregisterHotKey calls so that a missing library or entry
 * point gives a false result instead of an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 系统热键（system hot keys over user32）。Mono 下没有 user32: 注册失败返回 false, 也不会收到 WM_HOTKEY。
    /// </summary>
    public class HotKey
    {
        public enum Msgs
        {
            /// <summary>
            /// Message id that a window receives when a registered hot key is pressed.
            /// </summary>
            WM_HOTKEY = 0x0312,
        }

        [Flags]
        public enum KeyModifiers
        {
            /// <summary>
            /// The flag values combine, so Ctrl | Shift passes 6.
            /// </summary>
            Ctrl = 2,
            Shift = 4,
        }

        [DllImport("user32.dll", EntryPoint = "RegisterHotKey", SetLastError = true)]
        private static extern bool RegisterHotKeyWin32(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);
        [DllImport("user32.dll", EntryPoint = "UnregisterHotKey", SetLastError = true)]
        private static extern bool UnregisterHotKeyWin32(IntPtr hWnd, int id);

        public static bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk)
        {
            // SetLastError keeps the Win32 error code of a failed call for
            // Marshal.GetLastWin32Error.
            try { return RegisterHotKeyWin32(hWnd, id, fsModifiers, vk); }
            catch (EntryPointNotFoundException) { return false; }
            catch (DllNotFoundException) { return false; }
        }

        public static bool UnregisterHotKey(IntPtr hWnd, int id)
        {
            try { return UnregisterHotKeyWin32(hWnd, id); }
            catch (EntryPointNotFoundException) { return false; }
            catch (DllNotFoundException) { return false; }
        }
    }
}
