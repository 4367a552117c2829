/*
 * Implements IEnvironment by forwarding each member unchanged to System.Environment: variable
 * expansion, special folders, the tick counter and process exit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Utilities
{
    [ExcludeFromCodeCoverage]
    public sealed class SystemEnvironment : IEnvironment
    {
        public string ExpandEnvironmentVariables(string name)
        {
            return Environment.ExpandEnvironmentVariables(name);
        }

        public string GetFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }

        /// <summary>
        /// Milliseconds since system start, held as an int, which wraps to negative after about
        /// 24.9 days.
        /// </summary>
        public int TickCount
        {
            get { return Environment.TickCount; }
        }

        public void Exit(int exitCode)
        {
            Environment.Exit(exitCode);
        }
    }
}
