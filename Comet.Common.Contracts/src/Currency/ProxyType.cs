/*
 * Lists proxy modes: none, Windows or manual configuration.
 */
namespace Comet.Common.Contracts.Currency
{
    public enum ProxyType
    {
        None,
        Windows,
        Manual
    }
}
