/*
 * Contract for a message dialog, and for an OK/Cancel dialog whose choice is returned as a bool.
 */
namespace Comet.Common.Contracts.Interfaces;

public interface IGenericDialogPresenter
{
    void ShowMessage(string title, string subtitle, string messageText, string helpLink);

    bool ShowOkCancelDialog(string title, string subtitle, string messageText, string? helpLink, string? okButtonText = null);
}
