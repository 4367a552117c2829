namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// Shows a toast notification in the desktop UI.
    /// </summary>
    public interface IToastNotifier
    {
        /// <summary>
        /// Shows the toast notification for a particular message and post type.
        /// </summary>
        /// <param name="message">The message to show</param>
        void ShowToast(string message, string postType);
    }
}
