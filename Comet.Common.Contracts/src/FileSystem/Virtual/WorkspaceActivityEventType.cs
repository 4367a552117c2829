/*
 * Kinds of workspace activity; a move is split into separate from and to events.
 */
namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public enum WorkspaceActivityEventType
    {
        Open,
        Close,
        Create,
        Update,
        Delete,
        MoveFrom,
        MoveTo
    }
}
