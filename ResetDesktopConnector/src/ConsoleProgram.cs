/*
 * Drives one run of the console reset utility. It records the start in analytics, parses the
 * arguments, and refuses to continue when another copy of the utility is running. It then shows
 * help, resets without prompting, or asks the user what to do. Interactive runs go through a main
 * prompt, which may show help several times, and then a final warning prompt before the reset
 * logic is called. Errors that arrive as ExpectedException are printed in red and make the result
 * Fail; any other exception leaves Run uncaught.
 */
using Autodesk.Extensions;
using ResetDesktopConnector.Analytics;
using ResetDesktopConnector.Exceptions;
using ResetDesktopConnector.IO;
using ResetDesktopConnector.Reset;
using ResetDesktopConnector.Utils;
using System;
using System.Linq;

namespace ResetDesktopConnector
{
    internal sealed class ConsoleProgram : IConsoleProgram
    {
        private readonly IUserInput _userInput;
        private readonly Comet.Common.Utilities.Interfaces.IConsole _console;
        private readonly IArgParser _argParser;
        private readonly IHelpLauncher _helpLauncher;
        private readonly IResetLogic _resetLogic;
        private readonly IUtilityAnalytics _utilityAnalytics;
        private readonly IResetUtilityProcessUtils _resetUtilityProcess;

        public ConsoleProgram(Comet.Common.Utilities.Interfaces.IConsole console,
                              IUserInput consoleInput,
                              IArgParser argParser,
                              IHelpLauncher helpLauncher,
                              IResetLogic resetLogic,
                              IUtilityAnalytics utilityAnalytics,
                              IResetUtilityProcessUtils resetUtilityProcess)
        {
            Check.IsNotNull(console, nameof(console));
            Check.IsNotNull(consoleInput, nameof(consoleInput));
            Check.IsNotNull(argParser, nameof(argParser));
            Check.IsNotNull(helpLauncher, nameof(helpLauncher));
            Check.IsNotNull(resetLogic, nameof(resetLogic));
            Check.IsNotNull(utilityAnalytics, nameof(utilityAnalytics));
            Check.IsNotNull(resetUtilityProcess, nameof(resetUtilityProcess));

            _userInput = consoleInput;
            _console = console;
            _argParser = argParser;
            _helpLauncher = helpLauncher;
            _resetLogic = resetLogic;
            _utilityAnalytics = utilityAnalytics;
            _resetUtilityProcess = resetUtilityProcess;
        }

        /// <summary>
        /// Analytics records the start before anything else runs, so the start is counted even when
        /// a later step throws.
        /// </summary>
        public Result Run(string[] args)
        {
            _utilityAnalytics.RecordProgramStart();
            return RunResetUtility(args);
        }

        /// <summary>
        /// Only ExpectedException is converted into Result.Fail here; every other exception escapes
        /// to Main, so the Success default holds only when DetermineAndExecuteAction returns
        /// normally.
        /// </summary>
        private Result RunResetUtility(string[] args)
        {
            Result result = Result.Success;

            try
            {
                DetermineAndExecuteAction(args);
            }
            catch (ExpectedException ex)
            {
                result = Result.Fail;
                WriteExceptionMessageToConsole(ex.Message, args);
            }

            return result;
        }

        private void DetermineAndExecuteAction(string[] args)
        {
            Args parsedArgs = _argParser.ParseArgs(args);
            // The instance check runs after parsing and before any branch, so even help is not
            // shown while another instance is running.
            _resetUtilityProcess.ThrowIfResetUtilityIsRunning();

            // Help wins over Promptless when both are set; with neither set, the user is prompted.
            if (parsedArgs.Help)
            {
                ExecuteRequestedAction(RequestedAction.OpenHelp);
            }
            else if (parsedArgs.Promptless)
            {
                ExecuteRequestedAction(RequestedAction.Reset);
            }
            else
            {
                GetAndExecuteUserRequestedAction();
            }
        }

        private void GetAndExecuteUserRequestedAction()
        {
            var userRequestedAction = GetUserRequestedAction();
            ExecuteRequestedAction(userRequestedAction);

            // The finished message and the pause follow only an interactive reset that returned. A
            // failed reset throws past them, and a promptless reset ends without waiting for a
            // key.
            if (userRequestedAction == RequestedAction.Reset)
            {
                WriteLineInColor("\n" + Properties.Resources.Finished, ConsoleColor.Green);
                PressToContinue();
            }
        }

        private void ExecuteRequestedAction(RequestedAction userRequestedAction)
        {
            // Any RequestedAction value other than Reset and OpenHelp does nothing here, so the
            // run simply ends.
            switch (userRequestedAction)
            {
                case RequestedAction.Reset:
                    _resetLogic.RunLocalUser();
                    break;

                case RequestedAction.OpenHelp:
                    _helpLauncher.ShowHelp();
                    break;
            }
        }

        private void PressToContinue()
        {
            WriteLine("");
            // The returned action is ignored; the prompt only holds the window until the user
            // answers.
            _userInput.PromptUserForAction(Prompt.Continue);
        }

        private RequestedAction GetUserRequestedAction()
        {
            var mainRequestedAction = GetMainPromptRequestedAction();

            // Only a Reset answer goes on to the final warning, and whatever the final check
            // returns is the action executed, so a reset needs two confirmations.
            if (mainRequestedAction != RequestedAction.Reset)
                return mainRequestedAction;
            return GetFinalCheckRequestedAction();
        }

        private RequestedAction GetMainPromptRequestedAction()
        {
            var requestedAction = _userInput.PromptUserForAction(Prompt.Main);
            // Help can be asked for any number of times. Each time it is shown, and then the
            // shorter main prompt is offered, until the answer is something other than OpenHelp.
            while (requestedAction == RequestedAction.OpenHelp)
            {
                ExecuteRequestedAction(requestedAction);
                WriteLine("");
                requestedAction = _userInput.PromptUserForAction(Prompt.MainCondensed);
            }
            return requestedAction;
        }

        private RequestedAction GetFinalCheckRequestedAction()
        {
            WriteLineInColor("\n" + Properties.Resources.FinalWarning, ConsoleColor.Yellow);
            return _userInput.PromptUserForAction(Prompt.FinalCheck);
        }

        private void WriteExceptionMessageToConsole(string message, string[] args)
        {
            WriteLineInColor("\n" + message, ConsoleColor.Red);
            WriteLine(Properties.Resources.Error);

            // If no arguments we know that the program is not launched via command-line, so we want to prompt the user before exiting
            // so the program doesn't just hang with the command-line window.
            if (!args.Any())
            {
                PressToContinue();
            }
        }

        private void WriteLine(string message)
        {
            _console.WriteLine(message);
        }

        private void WriteLineInColor(string message, ConsoleColor color)
        {
            _console.WriteLineInColor(message, color);
        }
    }
}
