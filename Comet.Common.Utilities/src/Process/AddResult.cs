/*
 * Outcomes of adding a process id; Added is the default 0.
 */
namespace Comet.Common.Utilities.Process;

public enum AddResult
{
    Added,
    Exists,
    DoesNotExist,
    ClassDisposed,
    Error
}
