namespace Comet.Common.Utils
{
    /// <summary>
    /// Utility static class for registry access.
    /// Defers to the registry service obtained from PlatformServices.
    /// </summary>
    public static class RegistryUtils
    {
        /// <summary>
        /// Reads a DWord value from the Registry.
        /// </summary>
        /// <param name="key">Key to read from.</param>
        /// <param name="name">Name of the value to read.</param>
        /// <param name="defaultValue">If no result, return this default.</param>
        /// <returns>Either the value requested or the default.</returns>
        public static int ReadRegistryDWord(string key, string name, int defaultValue)
        {
            return RegistryService.ReadRegistryDWord(key, name, defaultValue);
        }

        /// <summary>
        /// Reads a RegQWord from the Registry.
        /// </summary>
        /// <param name="key">Key to read from.</param>
        /// <param name="name">Name of the value to read.</param>
        /// <param name="defaultValue">If no result, return this default.</param>
        /// <returns>Either the value requested or the default.</returns>
        public static long ReadRegistryQWord(string key, string name, long defaultValue)
        {
            return RegistryService.ReadRegistryQWord(key, name, defaultValue);
        }

        /// <summary>
        /// Reads a string from the Registry.
        /// </summary>
        /// <param name="key">Key to read from.</param>
        /// <param name="name">Name of the value to read.</param>
        /// <param name="defaultValue">If no result, return this default.</param>
        /// <returns>Either the string requested or the default.</returns>
        public static string ReadRegistryString(string key, string name, string defaultValue)
        {
            return RegistryService.ReadRegistryString(key, name, defaultValue);
        }

        /// <summary>
        /// Reads a string[] from the Registry.
        /// </summary>
        /// <param name="key">Key to read from.</param>
        /// <param name="name">Name of the value to read.</param>
        /// <param name="defaultValue">If no result, return this default.</param>
        /// <returns>Either the string[] requested or the default.</returns>
        public static string[] ReadRegistryMultiString(string key, string name, string[] defaultValue)
        {
            return RegistryService.ReadRegistryMultiString(key, name, defaultValue);
        }

        /// <summary>
        /// Writes a DWord to the Registry.
        /// </summary>
        /// <param name="key">Key to write to.</param>
        /// <param name="name">Name of the value to write.</param>
        /// <param name="value">Value to write.</param>
        public static void WriteRegistryDWord(string key, string name, int value)
        {
            RegistryService.WriteRegistryDWord(key, name, value);
        }

        /// <summary>
        /// Writes a QWord to the Registry.
        /// </summary>
        /// <param name="key">Key to write to.</param>
        /// <param name="name">Name of the value to write.</param>
        /// <param name="value">Value to write.</param>
        public static void WriteRegistryQWord(string key, string name, long value)
        {
            RegistryService.WriteRegistryQWord(key, name, value);
        }

        /// <summary>
        /// Writes a string to the Registry.
        /// </summary>
        /// <param name="key">Key to write to.</param>
        /// <param name="name">Name of the value to write.</param>
        /// <param name="value">Value to write.</param>
        public static void WriteRegistryString(string key, string name, string value)
        {
            RegistryService.WriteRegistryString(key, name, value);
        }

        /// <summary>
        /// Writes a string[] to the Registry.
        /// </summary>
        /// <param name="key">Key to write to.</param>
        /// <param name="name">Name of the value to write.</param>
        /// <param name="value">Value to write.</param>
        public static void WriteRegistryMultiString(string key, string name, string[] value)
        {
            RegistryService.WriteRegistryMultiString(key, name, value);
        }

        /// <summary>
        /// Gets the names of the subkeys underneath a given key.
        /// </summary>
        /// <param name="key">Key to query.</param>
        /// <returns>The subkeys of the given key.</returns>
        public static string[] GetRegistrySubKeyNames(string key)
        {
            return RegistryService.GetRegistrySubKeyNames(key);
        }

        /// <summary>
        /// Deletes the given subkey.
        /// </summary>
        /// <param name="key">Key to query.</param>
        /// <param name="subKey">Subkey to delete.</param>
        public static void DeleteRegistrySubKeyTree(string key, string subKey)
        {
            // Always passes true, so deleting a subkey that does not exist throws.
            RegistryService.DeleteRegistrySubKeyTree(key, subKey, true);
        }

        /// <summary>
        /// Looked up on every call instead of stored, so each RegistryUtils method goes through the
        /// platform check and may throw PlatformNotSupportedException off Windows.
        /// </summary>
        internal static IRegistryService RegistryService => PlatformServices.GetInstanceOf<IRegistryService>();
    }
}
