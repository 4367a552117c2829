namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Encrypts and Decrypts passwords along with any other settings that should not be available for general access.
/// </summary>
public interface ISecureSettings
{
    /// <summary>
    /// The same entropy must be supplied to GetValue or the stored value cannot be read back.
    /// </summary>
    void AddOrUpdate(string key, string value, byte[] entropy);

    string GetValue(string key, byte[] entropy);
}
