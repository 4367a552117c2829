/*
 * Asks the user one prompt and returns the chosen action; the Continue prompt yields
 * NoValidAction.
 */
namespace ResetDesktopConnector.IO
{
    internal interface IUserInput
    {
        RequestedAction PromptUserForAction(Prompt currentPrompt);
    }

    public enum Prompt
    {
        Main,
        MainCondensed,
        FinalCheck,
        Continue,
    }

    public enum RequestedAction
    {
        Reset,
        OpenHelp,
        Exit,
        NoValidAction,
    }
}
