/*
 * Describes a menu entry by its label, image, nested child entries and visible, enabled and
 * checked states, plus an action to run.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Autodesk.Common.Windows.Menus
{
    public interface IMenuItem
    {
        string Label { get; }
        Image Image { get; }
        IEnumerable<IMenuItem> ChildItems { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        void Execute();
    }
}
