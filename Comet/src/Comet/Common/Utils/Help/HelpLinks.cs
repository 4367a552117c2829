using System;
using System.Globalization;
using Comet.Common.Utils.Properties;

namespace Comet.Common.Utils.Help
{
    public static class HelpLinks
    {
        /// <summary>
        /// Takes a given help base link and returns it suffixed with a dash and the
        /// localized three-letter Windows language name.
        /// </summary>
        /// <param name="baseLink">The help link to localize.</param>
        /// <returns>The localized help link.</returns>
        public static string GetLocalizedHelpLink(string baseLink)
        {
            // An empty link is rejected too, though the exception type names only null.
            if (string.IsNullOrEmpty(baseLink))
            {
                throw new ArgumentNullException(nameof(baseLink));
            }

            // The suffix comes from the localized resources, so it follows the resource culture,
            // not the registry or OS settings.
            string localizedLangName = Resources.ThreeLetterWindowsLangName;
            // For example "help/topic" with a resource value of "ENU" gives "help/topic-ENU".
            return string.Format(CultureInfo.CurrentCulture, "{0}-{1}", baseLink, localizedLangName);
        }
    }
}
