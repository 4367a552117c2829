/*
 * Defines the button, icon and progress bar state values for the task dialog; the button values
 * are single bits so several can be combined.
 */
using System;

namespace Autodesk.Common.Windows.Controls.TaskDialog
{
    /// <summary>
    /// Each button is its own bit, so Ok | Cancel gives 0x0009.
    /// </summary>
    [Flags]
    public enum TaskDialogCommonButtons
    {
        None = 0,
        Ok = 0x0001,
        Yes = 0x0002,
        No = 0x0004,
        Cancel = 0x0008,
        Retry = 0x0010,
        Close = 0x0020
    }

    public enum TaskDialogIcon
    {
        None = 0,
        Warning = 0xFFFF,
        Error = 0xFFFE,
        Information = 0xFFFD,
        Shield = 0xFFFC,
    }

    public enum ProgressBarState : int
    {
        Normal = 0x0001,
        Error = 0x0002,
        Paused = 0x0003,
    }
}
