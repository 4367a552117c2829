/*
 * Opens the help page. It fills the address template's {0} placeholder with the uppercased
 * resource language code and passes the result to the injected process starter.
 */
using ResetDesktopConnector.Properties;
using Autodesk.Extensions;
using Comet.Common.Contracts.Interfaces;
using System.Globalization;

namespace ResetDesktopConnector.IO
{
    internal sealed class HelpLauncher : IHelpLauncher
    {
        private const string url = "https://help.vendor.example/view/CONNECT/{0}/?guid=Desktop_Connector_Utilities";

        private readonly IProcessMethods _processMethods;

        public HelpLauncher(IProcessMethods processMethods)
        {
            Check.IsNotNull(processMethods, nameof(processMethods));

            _processMethods = processMethods;
        }

        public void ShowHelp()
        {
            var formattedUrl = FormatLocaleAwareHelpUrl(url);
            _processMethods.Start(formattedUrl);
        }

        private string FormatLocaleAwareHelpUrl(string urlWithLocalePlaceholder)
        {
            // Invariant uppercasing keeps the result independent of the machine's culture. For
            // example, "it" becomes "IT" even on a machine whose culture uppercases i differently,
            // and "en" gives "EN".
            var currentLocaleFormattedForUrlPath = Resources.LanguageCode.ToUpper(CultureInfo.InvariantCulture);

            // The locale is expected to be uppercase in the URL path segment.
            return string.Format(CultureInfo.InvariantCulture, urlWithLocalePlaceholder, currentLocaleFormattedForUrlPath);
        }
    }
}
