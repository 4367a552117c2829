/*
 * Collects string key/value pairs for an exception, singly or in bulk, and exposes them as a
 * dictionary.
 */
namespace Comet.Common.Utilities.Interfaces;

using System.Collections.Generic;

public interface IExceptionProperties
{
    void AddProperty(string key, string val);

    void AddProperties(IDictionary<string, string> props);

    IDictionary<string, string> GetProperties { get; }
}
