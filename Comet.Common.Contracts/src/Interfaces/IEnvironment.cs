/*
 * Wraps environment access: variable expansion, special folders, the tick count and process exit.
 */
namespace Comet.Common.Contracts.Interfaces
{
    public interface IEnvironment
    {
        string ExpandEnvironmentVariables(string name);

        string GetFolderPath(System.Environment.SpecialFolder folder);

        int TickCount { get; }

        void Exit(int exitCode);
    }
}
