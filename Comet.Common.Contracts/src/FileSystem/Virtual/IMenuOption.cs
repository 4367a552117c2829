/*
 * A menu entry with display text, an identifier and a checked state.
 */
namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IMenuOption
    {
        string DisplayName { get; }
        string Id { get; }
        bool IsChecked { get; }
    }
}
