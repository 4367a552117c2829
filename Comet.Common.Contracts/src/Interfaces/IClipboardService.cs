/*
 * Places a string of text on the clipboard.
 */
namespace Comet.Common.Contracts.Interfaces
{
    public interface IClipboardService
    {
        void SetText(string text);
    }
}
