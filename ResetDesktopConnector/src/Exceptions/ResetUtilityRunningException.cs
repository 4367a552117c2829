/*
 * An expected-failure exception that records the name of the reset utility process found running.
 * It carries no inner exception and rejects a null process name.
 */
using Autodesk.Extensions;

namespace ResetDesktopConnector.Exceptions
{
    public sealed class ResetUtilityRunningException : ExpectedException
    {
        public string ProcessName { get; }

        public ResetUtilityRunningException(string message, string resetUtilityProcessName) : base(message, null)
        {
            Check.IsNotNull(resetUtilityProcessName, nameof(resetUtilityProcessName));

            ProcessName = resetUtilityProcessName;
        }
    }
}
