namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Handles persisting user settings.
/// </summary>
public interface IUserSettingsManager
{
    /// <summary>
    /// Generic so that any value type can be persisted under the setting name.
    /// </summary>
    void AddOrUpdate<T>(string userSettingName, T value);
}
