/*
 * Contract for resetting the current user's configuration, returning a ConfigResetterResult.
 */
namespace Comet.Common.Utilities.Reset.Utils
{
    public interface IConfigResetter
    {
        ConfigResetterResult ResetCurrentUser();
    }
}
