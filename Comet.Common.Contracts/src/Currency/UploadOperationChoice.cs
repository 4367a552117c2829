/*
 * Upload choices: cancel, upload or copy; Cancel is the default value.
 */
namespace Comet.Common.Contracts.Currency
{
    public enum UploadOperationChoice
    {
        Cancel,
        Upload,
        Copy
    }
}
