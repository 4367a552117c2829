/*
 * Lists where file content can come from, plus None.
 */
namespace Comet.Common.Utilities.Net
{
    public enum FileContentSource
    {
        None,
        PublicLocation,
        CachedLocation,
        DefaultLocation
    }
}
