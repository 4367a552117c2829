/*
 * Contract for the console entry point: Run takes the command-line arguments and reports Success
 * (0) or Fail (1).
 */
using Autodesk.Extensions;
using ResetDesktopConnector.Analytics;
using ResetDesktopConnector.Exceptions;
using ResetDesktopConnector.IO;
using ResetDesktopConnector.Reset;
using ResetDesktopConnector.Utils;

namespace ResetDesktopConnector
{
    internal interface IConsoleProgram
    {
        Result Run(string[] args);
    }

    public enum Result
    {
        Success = 0,
        Fail = 1
    }
}
