/*
 * Notification icon kinds; None comes first, so it is the default value.
 */
namespace Comet.Common.Contracts.Currency
{
    public enum NotificationIcon
    {
        None,
        Info,
        Warning,
        Error
    }
}
