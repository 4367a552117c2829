using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Provides an API for displaying windows and dialogs to the user.
/// </summary>
public interface IInteractive
{
    /// <summary>
    /// The parent window handle is a native-sized integer, so it must come from the live window
    /// that owns the message.
    /// </summary>
    void ShowMessage(nint parentWindowHandle, string caption, string messageText, bool alwaysOnTop, IconOption iconOption);

    /// <summary>
    /// Modal by default, so the caller blocks until a folder is chosen or the dialog is dismissed.
    /// </summary>
    string SelectFolder(nint parentWindowHandle, bool isModal = true);

    /// <summary>
    /// The icon defaults to a warning because the question usually precedes a consequential action.
    /// </summary>
    bool AskYesNoQuestion(nint parentWindowHandle, string caption, string instruction, string text, IconOption iconOption = IconOption.Warning);
}
