/*
 * Sets up the ADP analytics service once, when the object is built, and then answers whether usage
 * data may be collected. Collection needs both ADP to be initialized and the consent type checked
 * in CanCollectData to be active.
 */
using System.Reflection;
using Autodesk.Extensions;
using Comet.Common.Contracts.Interfaces;


namespace ResetDesktopConnector.Analytics
{
    internal class DataCollectionOptIn : IDataCollectionOptIn
    {
        private readonly IAdpAnalytics _adpAnalytics;

        public DataCollectionOptIn(IAdpAnalytics adpAnalytics)
        {
            Check.IsNotNull(adpAnalytics, nameof(adpAnalytics));

            _adpAnalytics = adpAnalytics;
            InitAdp();
        }

        private void InitAdp()
        {
            // This is skipped when ADP is already initialized or reports that it need not load, so
            // building a second instance does not initialize it again.
            if (!_adpAnalytics.IsAdpInitialized() && _adpAnalytics.NeedToLoadAdp())
            {
                var programVersion = Assembly.GetEntryAssembly().GetName().Version;
                var versionStr = programVersion.ToString();
                var applicationName = "CDX";
                var applicationVersion = $"Version{programVersion.Major}.{programVersion.Minor}.{programVersion.Build}";
                var platform = "All64";
                var environment = "upi1";
                var companyGuid = "YOUR_COMPANY_GUID";
                var solutionId = "1";

                _adpAnalytics.InitializeAdp(applicationName, applicationVersion, platform, versionStr, environment, companyGuid, solutionId);
            }
        }

        public bool CanCollectData()
        {
            return _adpAnalytics.IsAdpActive(IAdpAnalytics.AdConsentTypes.ADSK_PUD_OPTIMIZATION_IMPROVEMENT_DESKTOP) && _adpAnalytics.IsAdpInitialized();
        }
    }
}
