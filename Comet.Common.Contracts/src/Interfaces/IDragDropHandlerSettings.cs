using System;

namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// Writable form of the drag-drop settings; its members hide the read-only ones with new.
    /// </summary>
    public interface IDragDropHandlerSettings : IReadOnlyDragDropHandlerSettings
    {
        /// <summary>
        /// Comet: If true, show popup that asks the user if they want to include references when they drop files.
        /// </summary>
        new bool AlwaysAskToIncludeReferences { get; set; }

        /// <summary>
        /// Comet: Saved setting for tracking how many times we've notified the user (and auto-disabled our dialog, etc.).
        /// </summary>
        new UInt16 AlwaysAskToIncludeReferencesNotificationCountRemaining { get; set; }
    }
}
