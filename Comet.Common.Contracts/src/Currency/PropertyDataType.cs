/*
 * Lists the value types a property can hold; Boolean is the default.
 */
namespace Comet.Common.Contracts.Currency
{
    public enum PropertyDataType
    {
        Boolean,
        DateTime,
        Decimal,
        ImageInfo,
        Long,
        String
    }
}
