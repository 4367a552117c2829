/*
 * Contract for turning raw command-line arguments into an Args object.
 */
namespace ResetDesktopConnector.IO
{
    internal interface IArgParser
    {
        Args ParseArgs(string[] args);
    }
}
