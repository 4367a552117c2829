/*
 * Gives macOS an IRegistryService where every member throws PlatformNotSupportedException instead
 * of touching a registry. OsxServicesFactory hands it out, so callers that reach these methods on
 * this platform must catch that exception or skip the calls.
 */
using System;
using Microsoft.Win32;

namespace Comet.Common.Utils
{
    /// <summary>
    /// Holds no state, so the one cached instance from the factory can serve all callers.
    /// </summary>
    class OsxRegistryService : IRegistryService
    {
        /// <summary>
        /// The defaultValue argument is never used as a fallback, because the method throws before
        /// any lookup.
        /// </summary>
        public int ReadRegistryDWord(string key, string name, int defaultValue)
        {
            throw new PlatformNotSupportedException();
        }

        /// <summary>
        /// Overloads that take a RegistryKey root throw the same way as those that take only a key
        /// path.
        /// </summary>
        public int ReadRegistryDWord(RegistryKey keyRoot, string key, string name, int defaultValue)
        {
            throw new PlatformNotSupportedException();
        }

        public long ReadRegistryQWord(string key, string name, long defaultValue)
        {
            throw new PlatformNotSupportedException();
        }

        public string ReadRegistryString(string key, string name, string defaultValue)
        {
            throw new PlatformNotSupportedException();
        }

        public string ReadRegistryString(RegistryKey keyRoot, string key, string name, string defaultValue)
        {
            throw new PlatformNotSupportedException();
        }

        public string[] ReadRegistryMultiString(string key, string name, string[] defaultValue)
        {
            throw new PlatformNotSupportedException();
        }

        /// <summary>
        /// Every write method throws before changing anything, so nothing is stored and no partial
        /// write can happen.
        /// </summary>
        public void WriteRegistryDWord(string key, string name, int value)
        {
            throw new PlatformNotSupportedException();
        }

        public void WriteRegistryQWord(string key, string name, long value)
        {
            throw new PlatformNotSupportedException();
        }

        public void WriteRegistryString(string key, string name, string value)
        {
            throw new PlatformNotSupportedException();
        }

        public void WriteRegistryMultiString(string key, string name, string [] value)
        {
            throw new PlatformNotSupportedException();
        }

        public string [] GetRegistrySubKeyNames(string key)
        {
            throw new PlatformNotSupportedException();
        }

        /// <summary>
        /// Both delete overloads throw whatever throwOnMissingSubkey is set to, so that flag never
        /// suppresses the exception here.
        /// </summary>
        public void DeleteRegistrySubKeyTree(string key, string subKey)
        {
            throw new PlatformNotSupportedException();
        }

        public void DeleteRegistrySubKeyTree(string key, string subKey, bool throwOnMissingSubkey)
        {
            throw new PlatformNotSupportedException();
        }
    }
}
