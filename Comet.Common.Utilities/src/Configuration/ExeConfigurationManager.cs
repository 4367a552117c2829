using Autodesk.Common.Exceptions;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Comet.Common.Utilities.Configuration
{
    /// <summary>
    /// Provides access to configuration files for client applications. This class is an alternate implementation for
    /// System.Configuration.ConfigurationManager that is backwards compatible with .NET Core.
    /// </summary>
    /// <remarks>
    /// While most of this code from the ConfigurationManager class can be used here, the code was restructed to
    /// facilitate more clarity with the way specific settings can be read.
    /// 
    /// Please try to use this for all ExeConfig usages, thanks!!
    /// </remarks>
    public static class ExeConfigurationManager
    {
        #region Fields

        /// <summary>
        /// Null until HostExePath is assigned; the setter refuses a second assignment, so this
        /// stays fixed for the life of the process.
        /// </summary>
        private static string _hostExePath;
        private static System.Configuration.Configuration _configuration;

        /// <summary>
        /// Built-in tokens applied after any caller expansions, so a caller tuple for the same name
        /// wins. For example "%PLATFORM%" becomes "x64" in a 64-bit process.
        /// </summary>
        private static readonly Tuple<string, string>[] _expansionTuples =
        {
            Tuple.Create("PLATFORM", Environment.Is64BitProcess ? "x64" : "x86")
        };

        #endregion Fields

        #region Properties

        public static string HostExePath
        {
            get
            {
                return _hostExePath;
            }
            set
            {
                // Only a non-null value counts as assigned, so assigning null first still allows
                // one later real assignment.
                if (_hostExePath != null)
                {
                    throw new InvalidOperationException("Can only assign the host execution path once.");
                }

                // Opens the configuration for the given exe. A bad path throws here, before
                // _hostExePath is set, so a later assignment may retry.
                _configuration = ConfigurationManager.OpenExeConfiguration(value);
                _hostExePath = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Throws through GetNonNullOrThrow if HostExePath has never been assigned.
        /// </summary>
        public static System.Configuration.Configuration GetHostExeCurrentConfiguration()
        {
            return _configuration.GetNonNullOrThrow(nameof(_configuration), nameof(GetHostExeCurrentConfiguration));
        }

        #region AppSettings

        /// <summary>
        /// Returns null when the key is absent and empty when it is blank, so callers can tell a
        /// missing key from an empty one. Otherwise environment variables are expanded first, then
        /// caller tuples, then the built-in tuples.
        /// </summary>
        private static string TryGetAppSetting(string keyName, Tuple<string, string>[] expansions)
        {
            // Reads the running process's appSettings, not the configuration opened through
            // HostExePath.
            string value = ConfigurationManager.AppSettings[keyName];
            if (value == null)
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }

            var expandedValue = Environment.ExpandEnvironmentVariables(value);
            expandedValue = ApplyExpansionTuples(expandedValue, expansions);
            expandedValue = ApplyExpansionTuples(expandedValue, _expansionTuples);

            return expandedValue;
        }

        /// <summary>
        /// A missing key reads as an empty string here.
        /// </summary>
        public static string GetAppSetting(string keyName, Tuple<string, string>[] expansions)
        {
            return TryGetAppSetting(keyName, expansions) ?? "";
        }

        public static string GetAppSetting(string keyName)
        {
            return GetAppSetting(keyName, expansions: null);
        }

        /// <summary>
        /// Gets an appsetting value.
        /// </summary>
        /// <typeparam name="T">Must be either nullable or a reference type.</typeparam>
        /// <param name="keyName"></param>
        /// <param name="expansions"></param>
        /// <returns></returns>
        public static T GetAppSettingAs<T>(string keyName, Tuple<string, string>[] expansions)
        {
            // A missing key is converted from an empty string. For value types the converter may
            // throw instead of returning a default, which is why T must be nullable or a reference
            // type.
            return ConvertFromString<T>(GetAppSetting(keyName, expansions));
        }

        public static T GetAppSettingAs<T>(string keyName)
        {
            return GetAppSettingAs<T>(keyName, expansions: null);
        }

        private static T ConvertFromString<T>(string settingValue)
        {
            var converter = TypeDescriptor.GetConverter(typeof(T));
            return (T) converter.ConvertFromString(settingValue);
        }

        /// <summary>
        /// Only FormatException and IndexOutOfRangeException become null. Other converter
        /// exceptions still propagate.
        /// </summary>
        public static T? TryConvert<T>(string settingValue) where T : struct
        {
            try
            {
                return ConvertFromString<T>(settingValue);
            }
            catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a nullable value type from <see cref="GetAppSettingAs{T}(string, Tuple{string, string}[])"/>.
        /// This works because you may call <see cref="TryConvert{T}(string)"/> no matter what T is, unlike GetAppSettingAs.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="keyName"></param>
        /// <param name="expansions"></param>
        /// <returns></returns>
        public static T? TryGetAppSettingAs<T>(string keyName, Tuple<string, string>[] expansions = null) where T : struct
        {
            var settingValue = TryGetAppSetting(keyName, expansions);
            if (settingValue == null)
            {
                return null;
            }

            // A key that is present but blank reaches the converter as an empty string, so the
            // result depends on how the converter handles empty input.
            return TryConvert<T>(settingValue);
        }

        /// <summary>
        /// A missing or blank key fails to parse, so the method returns false and result is false.
        /// </summary>
        public static bool TryGetAppSetting(string keyName, out bool result)
        {
            var s = GetAppSetting(keyName);
            return bool.TryParse(s, out result);
        }

        public static bool TryGetAppSetting(string keyName, out int result)
        {
            var s = GetAppSetting(keyName);
            return int.TryParse(s, out result);
        }

        public static bool TryGetAppSetting(string keyName, out TimeSpan result)
        {
            string s = GetAppSetting(keyName);
            // Invariant culture, so "00:00:30" parses to 30 seconds whatever the current culture
            // is.
            return TimeSpan.TryParse(s, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// Gets the specified path and applies token replacement.  A path may be specified in the following ways:
        /// <list type="bullet">
        ///  <item>Absolute path</item>
        ///  <item>Relative path (relative to the immediate entry assembly path)</item>
        ///  <item>A name to a folder in the immediate entry assembly path</item>
        /// </list>
        /// <para>The path may be for a directory that doesn't yet exist yet, but will be created if it doesn't exist.</para>
        /// </summary>
        public static string GetExpandedPathFromAppSetting(string keyName, Tuple<string, string>[] expansions, bool createPath)
        {
            var path = GetAppSetting(keyName, expansions);
            try
            {
                // Path errors, including directory creation failures, are rethrown below as
                // ConfigurationErrorsException naming the key.
                return GetExpandedPathFromString(path, createPath);
            }
            catch (Exception ex)
            {
                throw new ConfigurationErrorsException(
                    string.Format(CultureInfo.CurrentCulture, "Error parsing value for key '{0}'", keyName), ex);
            }
        }

        public static string GetExpandedPathFromAppSetting(string keyName, bool createPath)
        {
            return GetExpandedPathFromAppSetting(keyName, expansions: null, createPath: createPath);
        }

        public static string GetExpandedPathFromAppSetting(string keyName, bool createPath, string defaultValue)
        {
            var result = GetExpandedPathFromAppSetting(keyName, expansions: null, createPath: createPath);

            // An empty result (missing or blank key) falls back to defaultValue, whose directory is
            // then created if that was requested.
            if (string.IsNullOrEmpty(result) && createPath && !string.IsNullOrWhiteSpace(defaultValue))
            {
                CreatePathForConfigurationSetting(defaultValue);
            }

            return !string.IsNullOrEmpty(result) ? result : defaultValue;
        }

        public static string GetExpandedPathFromString(string inputPath, bool createPath)
        {
            string path = inputPath;

            // Compare with string.Empty to leave null in the calling code.
            if (string.IsNullOrWhiteSpace(path))
            {
                // Blank input returns empty and creates nothing.
                return string.Empty;
            }

            if (!Path.IsPathRooted(path))
            {
                // Relative values are resolved against the assembly directory and normalized. For
                // example "logs\\x" becomes "<assemblyDir>\\logs\\x".
                path = Path.Combine(Autodesk.Common.IO.Directory.AssemblyDirectory, path);
                path = Path.GetFullPath(path);
            }

            if (createPath)
            {
                CreatePathForConfigurationSetting(path);
            }

            return path;
        }

        /// <summary>
        /// A path with an extension is treated as a file, so only its parent directory is created.
        /// A folder name containing a dot is therefore also treated as a file.
        /// </summary>
        public static void CreatePathForConfigurationSetting(string path)
        {
            var directory = path;
            if (Path.HasExtension(directory))
            {
                directory = Path.GetDirectoryName(directory);
            }

            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        private static string ApplyExpansionTuples(string inputValue, Tuple<string, string>[] tuples)
        {
            string result = inputValue;
            if (tuples != null)
            {
                foreach (var item in tuples)
                {
                    // Avoiding string.Format to reduce object creation
                    string from = "%" + item.Item1 + "%";
                    // Replacement is case-sensitive and applies to every occurrence of "%NAME%".
                    result = result.Replace(from, item.Item2);
                }
            }
            return result;
        }

        #endregion AppSettings

        #endregion Methods
    }
}
