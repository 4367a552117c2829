/*
 * Holds the result of argument parsing: three flags, each set once in the constructor. All three
 * are false when no arguments were given.
 */
namespace ResetDesktopConnector.IO
{
    internal sealed class Args
    {
        public bool Promptless { get; }
        public bool Help { get; }
        public bool ExecuteForAllUsers { get; }

        public Args(bool promptless, bool help, bool executeForAllUsers)
        {
            Promptless = promptless;
            Help = help;
            ExecuteForAllUsers = executeForAllUsers;
        }
    }
}
