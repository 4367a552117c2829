/*
 * Flags for what a connector factory supports, such as custom tray menus or fixed drives.
 */
namespace Comet.Common.Contracts.Interfaces
{
    public interface IFactoryCapabilities
    {
        bool AppearInConnectToMenu { get; }

        bool UseCustomTrayMenus { get; }

        bool UsesSingleSignOn { get; }

        bool SupportsFixedDrives { get; }
    }
}
