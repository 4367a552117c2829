using System.Collections.Generic;

namespace Autodesk.Common.Windows.Menus
{
    /// <summary>
    /// A menu item that represents a separator in the menu hierarchy. A separator can be
    /// recognized by having no child items and an empty Label string.
    /// </summary>
    public class SeparatorMenuItem : IMenuItem
    {
        #region Implementation of IMenuItem

        string IMenuItem.Label
        {
            get
            {
                // The empty label together with null ChildItems is what marks this item as a
                // separator.
                return "";
            }
        }

        System.Drawing.Image IMenuItem.Image
        {
            get
            {
                return null;
            }
        }

        IEnumerable<IMenuItem> IMenuItem.ChildItems
        {
            get
            {
                // This returns null rather than an empty list, so callers must check for null
                // before enumerating.
                return null;
            }
        }

        bool IMenuItem.IsVisible
        {
            get
            {
                return true;
            }
        }

        bool IMenuItem.IsEnabled
        {
            get
            {
                return true;
            }
        }

        bool IMenuItem.IsChecked
        {
            get
            {
                return false;
            }
        }

        void IMenuItem.Execute()
        {
        }

        #endregion
    }
}
