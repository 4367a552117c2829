/*
 * Shows a console prompt, reads one key and maps it to an action. The Main and MainCondensed
 * prompts use the digit table, FinalCheck uses the y/n table, and Continue accepts any key without
 * mapping it. On a mapped prompt, an unlisted key brings an error message and another read until a
 * listed key arrives. As a result, NoValidAction is returned only for Continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Extensions;
using ResetDesktopConnector.Properties;
using Comet.Common.Utilities.Interfaces;

namespace ResetDesktopConnector.IO
{
    internal sealed class UserInput : IUserInput 
    {
        private readonly IConsole _console;

        private readonly IReadOnlyDictionary<string, RequestedAction> _mainKeytoAction = new Dictionary<string, RequestedAction>
        {
            { "1", RequestedAction.Reset },
            { "2", RequestedAction.OpenHelp },
            { "3", RequestedAction.Exit },
        };

        private readonly IReadOnlyDictionary<string, RequestedAction> _finalKeytoAction = new Dictionary<string, RequestedAction>
        {
            { "y", RequestedAction.Reset },
            { "n", RequestedAction.Exit },
        };

        public UserInput(IConsole console)
        {
            Check.IsNotNull(console, nameof(console));
            _console = console;
        }

        public RequestedAction PromptUserForAction(Prompt currentPrompt)
        {
            WriteLine(GetPrompt(currentPrompt));
            // Only the key's character is used, so a key that has no character, such as an arrow
            // key, gives a null character and counts as invalid on mapped prompts.
            var key = ReadKey().KeyChar.ToString();

            return currentPrompt != Prompt.Continue ? GetRequestedResetAction(currentPrompt, key) : RequestedAction.NoValidAction;
        }

        private RequestedAction GetRequestedResetAction(Prompt currentPrompt, string key)
        {
            var promptActionsByKey = currentPrompt == Prompt.Main || currentPrompt == Prompt.MainCondensed ? _mainKeytoAction : _finalKeytoAction;

            // Matching is case-sensitive. On FinalCheck, "Y" does not match "y", so it triggers
            // the error message and another read.
            while (!promptActionsByKey.ContainsKey(key))
            {
                WriteLine("");
                WriteLine(GetErrorPrompt(currentPrompt));
                key = ReadKey().KeyChar.ToString();
            }

            return promptActionsByKey[key];
        }

        private string GetPrompt(Prompt currentPrompt)
        {
            switch (currentPrompt)
            {
                case Prompt.MainCondensed:
                    // The string array is passed as the format arguments, so the table's keys fill
                    // the placeholders from {0} onward.
                    return string.Format(Resources.EnterValidKeyMain, _mainKeytoAction.Keys.ToArray());
                case Prompt.Continue:
                    return Resources.PressToContinue;
                case Prompt.Main:
                    return string.Format(Resources.MainPrompt, _mainKeytoAction.Keys.ToArray());
                case Prompt.FinalCheck:
                    return string.Format(Resources.FinalPrompt, _finalKeytoAction.Keys.ToArray());
                default:
                    return "";
            }
        }

        private string GetErrorPrompt(Prompt currentPrompt)
        {
            switch (currentPrompt)
            {
                case Prompt.Main:
                case Prompt.MainCondensed:
                    return string.Format(Resources.EnterValidKeyMain, _mainKeytoAction.Keys.ToArray());
                case Prompt.FinalCheck:
                    return string.Format(Resources.EnterValidKeyFinalCheck, _finalKeytoAction.Keys.ToArray());
                default:
                    return "";
            }
        }

        private void WriteLine(string message) => _console.WriteLine(message);

        private ConsoleKeyInfo ReadKey() => _console.ReadKey();
    }
}
