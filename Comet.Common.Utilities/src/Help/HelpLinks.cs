using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Comet.Common.Utilities.Resource;

namespace Comet.Common.Utilities.Help
{
    /// <summary>Utility for EndUser help links.</summary>
    public static class HelpLinks
    {
        /// <summary>
        /// Gets the localized. Uses the current thread culture.
        /// </summary>
        /// <param name="baseLink">The string to append the localization info to</param>
        /// <returns></returns>
        public static string GetLocalizedHelpLink(string baseLink)
        {
            if (string.IsNullOrEmpty(baseLink))
            {
                // An empty string is also rejected, though the exception type names null.
                throw new ArgumentNullException(nameof(baseLink));
            }

            // A link without a scheme is given http by UriBuilder.
            var uriBuilder = new UriBuilder(baseLink);

            var path = uriBuilder.Path;

            // Get the three letter Windows language name for the current UI culture: this is the current language for the user
            var langName = Resources.ThreeLetterWindowsLangName;

            // The language code is appended to the last path segment, for example /help/page
            // becomes /help/page-ENU.
            uriBuilder.Path = string.Format(CultureInfo.CurrentCulture, "{0}-{1}", path, langName);

            return uriBuilder.ToString();
        }
    }
}
