/*
 * Turns command-line arguments into Args. Each dash-prefixed argument becomes a flag in a set, the
 * three known flags are removed from it, and any leftover flag, or any argument without a dash,
 * throws.
 */
using System.Collections.Generic;
using System.Linq;
using ResetDesktopConnector.Exceptions;
using ResetDesktopConnector.Properties;

namespace ResetDesktopConnector.IO
{
    internal sealed class ArgParser : IArgParser
    {
        private const string PromptlessKey = "p";
        private const string HelpKey = "h";
        private const string ExecuteForAllUsersKey = "e";

        public ArgParser()
        {
        }

        public Args ParseArgs(string[] args)
        {
            var parameters = GetCommandLineParameters(args);

            // Remove returns true only if the flag was present, so each call both reads the flag
            // and clears it before the leftover check.
            var promptless = parameters.Remove(PromptlessKey);
            var help = parameters.Remove(HelpKey);
            var executeForAllUsers = parameters.Remove(ExecuteForAllUsersKey);

            // Leftovers include unknown or differently cased flags such as "-x" or "-P", and a
            // combined "-ph", which arrives here as "ph".
            if (parameters.Any())
            {
                throw new UnexpectedFlagException(innerException: null, message: string.Format(Resources.UnexpectedFlag, '-' + HelpKey));
            }

            return new Args(promptless, help, executeForAllUsers);
        }

        private ISet<string> GetCommandLineParameters(string[] args)
        {
            var parameters = new HashSet<string>();

            for (var i = 0; i < args.Length; ++i)
            {
                var arg = args[i];
                if (arg.StartsWith("-"))
                {
                    // All leading dashes are trimmed, so "--p" also becomes "p". Repeated flags
                    // collapse into one set entry, and a lone "-" adds an empty entry that is
                    // rejected later.
                    var param = arg.TrimStart('-');
                    parameters.Add(param);
                }
                else
                {
                    throw new UnexpectedFlagException(innerException: null, message: string.Format(Resources.UnexpectedFlag, '-' + HelpKey));
                }
            }

            return parameters;
        }
    }
}
