/*
 * Lists icon choices: none, warning, error, information or shield.
 */
namespace Comet.Common.Contracts.Currency
{
    public enum IconOption
    {
        None,
        Warning,
        Error,
        Information,
        Shield
    }
}
