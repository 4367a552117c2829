/*
 * Lists the screen edges for a taskbar; Unknown is -1, so Left through Bottom count 0 to 3.
 */
using System.Windows.Forms;

using Autodesk.Common.Windows.Win32;

namespace Autodesk.Common.Windows.Controls
{
    public enum TaskbarPosition
    {
        Unknown = -1,
        Left,
        Top,
        Right,
        Bottom,
    }
}
