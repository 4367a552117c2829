namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// A context menu entry; the command runs by its id and not by direct reference.
/// </summary>
public interface IMenuItem
{
    /// <summary>
    /// The name to be displayed on the context menu for this command.
    /// </summary>
    public string DisplayName { get; }

    /// <summary>
    /// The registered ids this command will execute when the menu item is selected.
    /// This id will be a key to the IFileSystemCommandRegistry that will be resolved
    /// to a command that can be executed.
    /// </summary>
    public string CommandId { get; }

    /// <summary>
    /// Whether or not this command should be enabled.
    /// </summary>
    public bool Enabled { get; }
}
