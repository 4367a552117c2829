namespace Comet.Common.Contracts.Interfaces;

public interface IReadOnlyDragDropHandlerSettings
{
    /// <summary>
    /// Controls if drag and drop commands are enabled.
    /// </summary>
    /// <remarks>
    /// This controls handling the DragDrop instead of letting the product handle drag and drop in Windows Explorer.
    /// </remarks>
    bool DragDropCommandsEnabled { get; }

    /// <summary>
    /// When true the user is asked about references on every drop.
    /// </summary>
    bool AlwaysAskToIncludeReferences { get; }
}
