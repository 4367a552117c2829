/*
 * Wraps the ADP desktop SDK for analytics. InitializeAdp stores the session id that later calls
 * pass to the SDK, and UninitializeAdp clears it. IsAdpActive and NeedToLoadAdp read opt-in and
 * dialog status, and UpdateLicenseInfo sends an entitlement event. Waypoints built by
 * CreateAnalyicsWaypoint gather facets on one SDK event, which WaypointReached then tracks.
 * Tracking, GetAdpSessionId and uninitializing all go through the stored session id, so they
 * belong between a successful InitializeAdp and UninitializeAdp.
 */
using Adp.Logging.Attributes;
using AdpLogging.Startup;
using Autodesk.ADPDesktopSDK;
using Autodesk.ADPDesktopSDK.Facets;
using Autodesk.Common.Exceptions;
using Comet.Common.Contracts.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Vanara.Extensions.Reflection;
using static Comet.Common.Contracts.Interfaces.IAdpAnalytics;
using Component = Autodesk.ADPDesktopSDK.Facets.Component;

namespace Comet.Common.Utilities.Analytics
{
    /// <summary>
    /// Update the ADP SDK wrapper to the latest. We need the latest changes for maintaining backward compatibility,
    /// including the activity logger.
    /// Additionally, this change is required to fix issues with opening Inventor.
    /// 
    /// If the backward breaks again, we can follow the same approach as what's being done for MonitorProcess callback.
    /// </summary>
    public class AdpDesktopSdk : IAdpAnalytics
    {
        /// <summary>
        /// When Initialize returns AdpInitializedNotRunning, InitializeAdp ends early.
        /// OperationSuccessful is the success status for IsOptedIn and IsDialogShown.
        /// </summary>
        private const int AdpInitializedNotRunning = 12;
        private const int OperationSuccessful = 0;

        /// <summary>
        /// Null until InitializeAdp receives an id, and null again after UninitializeAdp.
        /// IsInitialized tests only this field.
        /// </summary>
        private string _sessionId;
        private string SessionId => _sessionId.GetNonNullOrThrow(nameof(_sessionId), nameof(SessionId));
        private bool IsInitialized => _sessionId != null;

        public IAdpAnalyticsWaypoint CreateAnalyicsWaypoint(string name)
        {
            return new AdpDesktopSdkWaypoint(name);
        }

        public void DisplayOptInDialog(IntPtr mainWndHandle, bool isActiveNotification, string localeID)
        {
            ADPDesktopSDKAPI.DisplayDADialog(localeID, isActiveNotification, mainWndHandle);
        }

        public string GetAdpSessionId()
        {
            return SessionId;
        }

        [TelemetryIndependent("Get per-device state.--the device ID is dual-use in that it can be used for non-ADP purposes, like asset tracking, security, and auditing. in the User Personal Data Data class Category.")]
        public string GetDeviceId()
        {
            ADPDesktopSDKAPI.GetDeviceID(out string deviceId);
            return deviceId;
        }

        [TelemetryInstrumentationLevel(Constants.AdpTelemetryInstrumentationLevel)]
        [TelemetryPurpose("Initalize ADP")]
        [TelemetryEssential(EssentialStatus.Essential)]
        public void InitializeAdp(string productLineName, string productReleaseId, string productMasterId, string productBuildId, string productIdProvider, string productKey, string featureVerison)
        {
            Product product = new()
            {
                ProductLineName = productLineName,
                ProductReleaseId = productReleaseId,
                ProductMasterId = productMasterId,
                ProductBuildId = productBuildId,
                ProductIdProvider = productIdProvider,
                ProductKey = productKey,
                ProductSuiteName = featureVerison
            };
            // Initialize writes _sessionId through out. On this status InitializeAdp returns
            // without the null check or SetHostProduct, so IsAdpInitialized reflects whatever id
            // was written. Every other status, including failures, continues below.
            if (ADPDesktopSDKAPI.Initialize(product, out _sessionId) == AdpInitializedNotRunning)
            {
                return;
            }

            // A null id here leaves IsInitialized false and throws before SetHostProduct is
            // called.
            if (_sessionId == null)
            {
                throw new InvalidOperationException("Initialize did not return a valid session Id");
            }

            ADPDesktopSDKAPI.SetHostProduct(SessionId);
        }

        public bool IsAdpActive(AdConsentTypes adConsent = AdConsentTypes.NONE)
        {
            // Passed by ref: the SDK may replace this with a list of consent entries, which the
            // per-consent check below reads.
            JsonValue consentJson = true;

            int status;

            try
            {
                status = ADPDesktopSDKAPI.IsOptedIn(ref consentJson);
            }
            catch (NullReferenceException)
            {
                //NOTE: SDK may throw a null reference exception if IsOptedIn is called while ADP is uninitalizing, so just swallow the error here.
                return false;
            }

            bool isActive = status == OperationSuccessful;

            // Returns the plain opt-in status when ADP is inactive, when no consent type was asked
            // for, or when the SDK gave back no list.
            if (!isActive || (adConsent == AdConsentTypes.NONE) || !consentJson.IsList())
            {
                return isActive;
            }

            for (int i = 0; i < consentJson.Count; i++)
            {
                string key = "consentId";
                // Entries that are not string-keyed dictionaries become null and are passed over,
                // because consentIdValue stays null.
                var consentEntry = consentJson[i] as Dictionary<string, object>;
                object consentIdValue = null;
                consentEntry?.TryGetValue(key, out consentIdValue);

                // Matches the entry whose consentId equals the enum name, compared
                // case-sensitively. The first match decides the result.
                if (((consentIdValue as string) != null) && (consentIdValue as string) == adConsent.ToString())
                {
                    object optInValue = false;

                    key = "optIn";
                    consentEntry?.TryGetValue(key, out optInValue);
                    // Only a boxed bool true counts. An optIn of the string "true", a missing
                    // optIn, or any other non-bool value gives false.
                    bool? optInBoolValue = optInValue as bool?;

                    return (optInBoolValue != null) && optInBoolValue.HasValue && optInBoolValue.Value;
                }
            }

            // A list with no entry for the requested consent type means not opted in.
            return false;
        }


        public bool IsAdpInitialized()
        {
            return IsInitialized;
        }

        public bool NeedToLoadAdp()
        {
            bool HasAdpDialogBeenShownToUser()
            {
                return ADPDesktopSDKAPI.IsDialogShown() == OperationSuccessful;
            }

            // False only when ADP is not active and the dialog has already been shown. Otherwise
            // ADP still needs loading, either for analytics or to show the dialog.
            return IsAdpActive() || !HasAdpDialogBeenShownToUser();
        }

        public void UninitializeAdp()
        {
            // SessionId is read before the field is cleared, so the SDK gets the current id.
            // Afterwards IsAdpInitialized returns false.
            ADPDesktopSDKAPI.UnInitialize(SessionId);
            _sessionId = null;
        }

        [TelemetryInstrumentationLevel(Constants.AdpTelemetryInstrumentationLevel)]
        [TelemetryPurpose("This data is used to capture and analyze how and when customers are using this product.")]
        [TelemetryEssential(EssentialStatus.Essential)]
        [TelemetryEventClass("Entitlement")]
        [TelemetryDataClassCategory("TimeOfUse", "Time at which the entitlement is sent.")]
        [TelemetryDataClassCategory("DeviceInfoEntitlement", "Serial number, edition, version and role of Product.")]
        [TelemetryDataClassCategory("OperatingSystemEntitlement", "Operating system information.")]
        [TelemetryDataClassCategory("NetworkAddress", "IP Address of the machine.")]
        [TelemetryDataClassCategory("UsageEntitlement", "Product entitlement usage and license Id")]
        [TelemetryDataClassCategory("RemoteDevId", "Application Id that provides the product usage information. Helps to segregate between multiple product applications within same product sessions.")]
        [TelemetryDataClassCategory("PseudoAnonymousId", "Anonymous random ID string that represent the product instance. This Id persists for subsequent launches of the product session.")]
        [TelemetryDataClassCategory("DeviceId", "Product or machine-unique device ID.The device Id is dual-use in that it can be used for non-ADP purposes, like asset tracking, security, and auditing")]
        public void UpdateLicenseInfo(string featureName, string serialNum, AdLicenseBehaviorType licenseBehavior, AdLicenseUsageType licenseUsage, AdLicenseExpirationType licenseExpiration)
        {
            // The entitlement is sent as a single event at instance scope, tracked under the
            // current session.
            Core entitlementEventData = new(null)
            {
                Type = Core.TypeEnum.Event,
                Scope = Core.ScopeEnum.Instance
            };

            var entitlementFacet = entitlementEventData.Facet<Entitlement>();

            // licenseUsage is stored by its enum name. The feature list always holds exactly one
            // entry, built from featureName.
            entitlementFacet.EntitlementUsage = licenseUsage.ToString();
            entitlementFacet.EntitlementLicenseId = serialNum.ToString(CultureInfo.InvariantCulture);

            Entitlement.EntitlementFeature feature = new()
            {
                Name = featureName
            };

            entitlementFacet.EntitlementFeatures = new List<Entitlement.EntitlementFeature>() { feature };

            ADPDesktopSDKAPI.TrackEvent(SessionId, entitlementEventData);
        }


        [TelemetryIndependent("Purposely not adding any class categories since we simply forward the customer instrumentation information here")]
        public void WaypointReached(IAdpAnalyticsWaypoint waypoint)
        {
            // Explicit cast: only waypoints from CreateAnalyicsWaypoint work here, and any other
            // IAdpAnalyticsWaypoint implementation throws InvalidCastException.
            var adpAnalyticsWaypoint = (AdpDesktopSdkWaypoint)waypoint;
            ADPDesktopSDKAPI.TrackEvent(SessionId, adpAnalyticsWaypoint._coreFacet);
        }

        /// <summary>
        /// Collects facets on one Core event of waypoint type with scope All. It also mirrors names
        /// and state attributes into _props for logging.
        /// </summary>
        private sealed class AdpDesktopSdkWaypoint : IAdpAnalyticsWaypoint
        {
            private readonly string _componentName;
            public readonly Core _coreFacet = new(null);
            /// <summary>
            /// Dictionary.Add throws ArgumentException on a repeated key, so a waypoint name, state
            /// name or attribute key used twice across these calls throws.
            /// </summary>
            private readonly IDictionary<string, object> _props = new Dictionary<string, object>();

            public AdpDesktopSdkWaypoint(string waypointName)
            {
                // The waypoint name is recorded with the marker value "<waypoint>" and is reused
                // as the Component facet name in AddState.
                _props.Add(waypointName, "<waypoint>");
                _componentName = waypointName;
                _coreFacet.Type = Core.TypeEnum.Waypoint;
                _coreFacet.Scope = Core.ScopeEnum.All;
            }

            public void AddState(string stateName, IEnumerable<KeyValuePair<string, string>> attributes)
            {
                // Each state adds a "<state>" marker under its name. It then writes every
                // attribute both to the Component facet and to _props.
                _props.Add(stateName, "<state>");
                var componentFacet = _coreFacet.Facet<Component>();
                componentFacet.ComponentType = "waypoint";
                componentFacet.ComponentName = _componentName;

                foreach (var attribute in attributes)
                {
                    componentFacet.SetComponentAttribute(attribute.Key, attribute.Value);
                    _props.Add(attribute.Key, attribute.Value);
                }
            }

            #region Facets

            /// <summary>
            /// Content attributes go only to the SDK facet and are not recorded in _props.
            /// </summary>
            public void AddContentFacet(IEnumerable<KeyValuePair<string, object>> attributes)
            {
                var contentFacet = _coreFacet.Facet<Autodesk.ADPDesktopSDK.Facets.Content>();

                foreach (var attribute in attributes)
                {
                    contentFacet.SetPropertyValue(attribute.Key, attribute.Value);
                }
            }

            #endregion Facets

            /// <summary>
            /// Returns the live dictionary, so states added afterwards appear in it too.
            /// </summary>
            public IDictionary<string, object> GetPropsForLogging()
            {
                return _props;
            }

            /// <summary>
            /// Operation attributes, like content ones, are not mirrored into _props.
            /// </summary>
            public void AddOperationFacet(IEnumerable<KeyValuePair<string, object>> attributes)
            {
                var operationFacet = _coreFacet.Facet<Operation>();
                foreach (var attribute in attributes)
                {
                    // The value for OperationStatus must unbox to Operation.OperationStatusEnum;
                    // otherwise the cast throws InvalidCastException.
                    if (attribute.Key == "OperationStatus")
                    {
                        // special handling for enums, since the setter method doesn't handle enums.
                        operationFacet.SetPropertyValue(attribute.Key, (Operation.OperationStatusEnum) attribute.Value);
                    }
                    else
                    {
                        operationFacet.SetPropertyValue(attribute.Key, attribute.Value);
                    }
                }
            }
        }
    }
}
