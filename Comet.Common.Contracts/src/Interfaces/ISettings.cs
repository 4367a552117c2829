/*
 * A key-value string settings store with add-or-update and lookup by key.
 */
namespace Comet.Common.Contracts.Interfaces;

public interface ISettings
{
    void AddOrUpdate(string key, string value);

    string GetValue(string key);
}
