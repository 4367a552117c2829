/*
 * Declares the registry operations a platform service must supply: typed reads that fall back to a
 * caller-supplied default, typed writes, subkey listing and subtree deletion. Overloads that take
 * a RegistryKey let the caller choose the root; the others leave the root to the implementation.
 */
using Microsoft.Win32;

namespace Comet.Common.Utils
{
    public interface IRegistryService
    {
        int ReadRegistryDWord(string key, string name, int defaultValue);
        int ReadRegistryDWord(RegistryKey keyRoot, string key, string name, int defaultValue);
        long ReadRegistryQWord(string key, string name, long defaultValue);
        string ReadRegistryString(string key, string name, string defaultValue);
        string ReadRegistryString(RegistryKey keyRoot, string key, string name, string defaultValue);
        string[] ReadRegistryMultiString(string key, string name, string[] defaultValue);
        void WriteRegistryDWord(string key, string name, int value);
        void WriteRegistryQWord(string key, string name, long value);
        void WriteRegistryString(string key, string name, string value);
        void WriteRegistryMultiString(string key, string name, string[] value);
        string[] GetRegistrySubKeyNames(string key);
        void DeleteRegistrySubKeyTree(string key, string subKey, bool throwOnMissingSubkey = true);
    }
}
