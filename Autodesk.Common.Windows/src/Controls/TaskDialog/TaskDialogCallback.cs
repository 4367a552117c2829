/*
 * Declares the callback signature that receives the active task dialog, the notification arguments
 * and caller-supplied data.
 */
using System;
using System.Windows.Interop;

namespace Autodesk.Common.Windows.Controls.TaskDialog
{
    public delegate Boolean TaskDialogCallback(ActiveTaskDialog taskDialog, TaskDialogNotificationArgs args, Object callbackData);
}
