using System;
using System.Drawing;
using System.Runtime.InteropServices;

using Autodesk.Common.Windows.Win32;

namespace Autodesk.Common.Windows.Controls
{
    /// <summary>
    /// The Windows taskbar: its edge, its place and size on the screen and whether it hides itself,
    /// read once when the object is made.
    /// </summary>
    public sealed class Taskbar
    {
        public Taskbar()
        {
            var data = new WindowsStructs.APPBARDATA();
            data.cbSize = Marshal.SizeOf(data);

            // Without a taskbar the call returns zero, and the position stays Unknown.
            if (NativeMethods.Shell.SHAppBarMessage(WindowsConstants.AppBarMessage.GetTaskbarPos, ref data) == IntPtr.Zero)
            {
                Position = TaskbarPosition.Unknown;
                return;
            }

            // The edge values (ABE_LEFT to ABE_BOTTOM, 0 to 3) are those of TaskbarPosition.
            Position = (TaskbarPosition)data.uEdge;
            Location = new Point(data.rc.Left, data.rc.Top);
            Size = new Size(data.rc.Width, data.rc.Height);

            var state = NativeMethods.Shell.SHAppBarMessage(WindowsConstants.AppBarMessage.GetState, ref data).ToInt64();
            AutoHide = (state & WindowsConstants.AppBarStateAutoHide) != 0;
        }

        public TaskbarPosition Position { get; }

        public Point Location { get; }

        public Size Size { get; }

        public bool AutoHide { get; }
    }
}
