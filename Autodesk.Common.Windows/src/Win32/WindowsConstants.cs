using System;

namespace Autodesk.Common.Windows.Win32
{
    /// <summary>
    /// Values of the Windows API that the native calls take.
    /// </summary>
    public static class WindowsConstants
    {
        /// <summary>
        /// CSIDL values of the special folders.
        /// </summary>
        public enum SpecialFolderId
        {
            MyComputer = 0x0011,
        }

        /// <summary>
        /// SHCNE values: what changed.
        /// </summary>
        [Flags]
        public enum ShellChangeNotifyEvent : uint
        {
            Delete = 0x00000004,
            UpdateDirectory = 0x00001000,
        }

        /// <summary>
        /// SHCNF values: what the items passed with the change are.
        /// </summary>
        [Flags]
        public enum ShellChangeNotifyFlags : uint
        {
            IdList = 0x0000,
            Path = 0x0005,
        }

        /// <summary>
        /// ABM values of SHAppBarMessage.
        /// </summary>
        public enum AppBarMessage : uint
        {
            GetState = 0x00000004,
            GetTaskbarPos = 0x00000005,
        }

        /// <summary>
        /// ABS value of the state that GetState returns: the taskbar hides itself.
        /// </summary>
        public const int AppBarStateAutoHide = 0x0000001;
    }
}
