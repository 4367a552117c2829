/*
 * Controls an ADP analytics session: initialize it with product details, check whether it is
 * active for a consent type, report license details and waypoints, and uninitialize it.
 * CreateAnalyicsWaypoint returns the IAdpAnalyticsWaypoint type that WaypointReached accepts. The
 * nested enums supply the consent and license values.
 */
using System;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IAdpAnalytics
    {
        /// <summary>
        /// Every member has an explicit value, starting at NONE = 0, so reordering the members does
        /// not change their numbers.
        /// </summary>
        public enum AdConsentTypes
        {
            NONE = 0,
            ADSK_PUD_CONTRACTUAL_NECESSITY_DESKTOP = 1,
            ADSK_PUD_OPTIMIZATION_IMPROVEMENT_DESKTOP = 2,
            ADSK_PUD_GO_TO_MARKET_DESKTOP = 3
        }

        public enum AdLicenseBehaviorType
        {
            BehaviorUnknown = 0,
            BehaviorReqInstallation = 1,
            BehaviorTrial = 2,
            BehaviorPermanent = 3,
            BehaviorTermExtendable = 4,
            BehaviorTermNonExtendable = 5
        }

        public enum AdLicenseExpirationType
        {
            DateExpired = 0,
            DateForever = 1,
            DateOther = 2
        }

        public enum AdLicenseUsageType
        {
            UsageUnknown = 0,
            UsageReqInstallation = 1,
            UsageTrial = 2,
            UsageCommercial = 3,
            UsageEDU = 4,
            UsageEMR = 5,
            UsageNFR = 6
        }

        /// <summary>
        /// nint carries the native window handle at the platform's pointer width.
        /// </summary>
        void DisplayOptInDialog(nint mainWndHandle, bool isActiveNotification, string localeID);
        string GetAdpSessionId();
        void InitializeAdp(string productLineName, string productReleaseId, string productMasterId, string productBuildId, string productIdProvider, string productKey, string featureVerison);
        /// <summary>
        /// With no argument, the check uses AdConsentTypes.NONE.
        /// </summary>
        bool IsAdpActive(AdConsentTypes adConsent = AdConsentTypes.NONE);
        bool IsAdpInitialized();
        bool NeedToLoadAdp();
        void UninitializeAdp();
        /// <summary>
        /// The three license enums above are passed here together with a feature name and a serial
        /// number.
        /// </summary>
        void UpdateLicenseInfo(string featureName, string serialNum, AdLicenseBehaviorType licenseBehavior, AdLicenseUsageType licenseUsage, AdLicenseExpirationType licenseExpiration);
        void WaypointReached(IAdpAnalyticsWaypoint waypoint);
        IAdpAnalyticsWaypoint CreateAnalyicsWaypoint(string name);
        string GetDeviceId();

    }
}
