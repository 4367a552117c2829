/*
 * Implements the registry operations on Windows by routing every public call into two private
 * paths. Reads open the subkey read-only, under HKEY_CURRENT_USER unless a root is passed, and
 * return the caller's default when the key, the value or the expected type is missing. Writes,
 * subkey listing and subtree deletion all go through CreateSubKey under HKEY_CURRENT_USER, which
 * runs a delegate on the opened key and then disposes the handle.
 */
using System;
using Microsoft.Win32;

namespace Comet.Common.Utils
{
    public class WindowsRegistryService : IRegistryService
    {

        public int ReadRegistryDWord(string key, string name, int defaultValue)
        {
            return ReadRegistryKey<int>(key, name, defaultValue);
        }

        public int ReadRegistryDWord(RegistryKey keyRoot, string key, string name, int defaultValue)
        {
            return ReadRegistryKey<int>(keyRoot, key, name, defaultValue);
        }

        public long ReadRegistryQWord(string key, string name, long defaultValue)
        {
            return ReadRegistryKey<long>(key, name, defaultValue);
        }

        public string ReadRegistryString(string key, string name, string defaultValue)
        {
            return ReadRegistryKey<string>(key, name, defaultValue);
        }

        public string ReadRegistryString(RegistryKey keyRoot, string key, string name, string defaultValue)
        {
            return ReadRegistryKey<string>(keyRoot, key, name, defaultValue);
        }

        public string[] ReadRegistryMultiString(string key, string name, string[] defaultValue)
        {
            return ReadRegistryKey<string[]>(key, name, defaultValue);
        }

        public void WriteRegistryDWord(string key, string name, int value)
        {
            WriteRegistryKey<int>(key, name, value, RegistryValueKind.DWord);
        }

        public void WriteRegistryQWord(string key, string name, long value)
        {
            WriteRegistryKey<long>(key, name, value, RegistryValueKind.QWord);
        }

        public void WriteRegistryString(string key, string name, string value)
        {
            WriteRegistryKey<string>(key, name, value, RegistryValueKind.String);
        }

        public void WriteRegistryMultiString(string key, string name, string[] value)
        {
            WriteRegistryKey<string[]>(key, name, value, RegistryValueKind.MultiString);
        }

        public string[] GetRegistrySubKeyNames(string key)
        {
            return CreateRegistryKeyAndApplyFunction<string[]>(key, r => r.GetSubKeyNames());
        }

        public void DeleteRegistrySubKeyTree(string key, string subKey, bool throwOnMissingSubkey = true)
        {
            CreateRegistryKeyAndApplyAction(key, r => r.DeleteSubKeyTree(subKey, throwOnMissingSubkey));
        }

        /// <summary>
        /// Reads use HKEY_CURRENT_USER whenever no root key is supplied.
        /// </summary>
        private static T ReadRegistryKey<T>(string key, string name, T defaultValue)
        {
            return ReadRegistryKey<T>(Registry.CurrentUser, key, name, defaultValue);
        }

        private static T ReadRegistryKey<T>(RegistryKey rootKey, string key, string name, T defaultValue)
        {
            T result = defaultValue;

            // OpenSubKey with false opens read-only and returns null for a missing key, which
            // leaves the default in result; the using block disposes the handle.
            using (RegistryKey registryKey = rootKey.OpenSubKey(key, false))
            {
                if (registryKey != null)
                {
                    try
                    {
                        // GetValue returns defaultValue when the name is absent; the cast throws
                        // if the stored kind differs, e.g. a QWord read through ReadRegistryDWord
                        // comes back as a boxed long and the cast to int fails.
                        result = (T)registryKey.GetValue(name, defaultValue);
                    }
                    catch (InvalidCastException)
                    {
                        // we accept the default in the case that the registry value is of the wrong type
                    }
                }
            }

            return result;
        }

        private static void WriteRegistryKey<T>(string key, string name, T value, RegistryValueKind valueKind)
        {
            // valueKind fixes the stored registry kind instead of letting SetValue infer it from
            // the value.
            CreateRegistryKeyAndApplyAction(key, r => r.SetValue(name, value, valueKind));
        }

        private static void CreateRegistryKeyAndApplyAction(string key, Action<RegistryKey> keyFunction)
        {
            // Wraps the action as a function returning a throwaway bool so both paths share one
            // key-opening routine.
            CreateRegistryKeyAndApplyFunction<bool>(key, r => { keyFunction(r); return true; });
        }

        private static T CreateRegistryKeyAndApplyFunction<T>(string key, Func<RegistryKey, T> keyFunction)
        {
            // CreateSubKey opens the key writable and creates any missing part of the path, so
            // even GetRegistrySubKeyNames creates the key it lists.
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(key))
            {
                return keyFunction(registryKey);
            }
        }
    }

}
