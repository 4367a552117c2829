/*
 * Builds one hashed identifier per instance from three parts: the current Windows account name,
 * the MAC address of the first IP-enabled network adapter, and the current year. GetUniqueUserId
 * hands out that identifier.
 */
using Comet.Common.Contracts.Interfaces;
using System;
using System.Management;
using System.Security.Principal;
using Comet.Common.Utilities.Cryptography;

namespace ResetDesktopConnector.Analytics
{
    public sealed class GoogleAnalyticsMachineIdGenerator : IAnalyticsIdGenerator
    {
        private readonly string _hashedRotatingUserId;

        public GoogleAnalyticsMachineIdGenerator()
        {
            var userId = GetUniqueRotatingUserId();
            // The identifier is hashed once here, so it stays fixed for the object's life even if
            // the year changes while the program runs.
            _hashedRotatingUserId = CryptographyUtils.InsecureHashStringForAnalytics(userId);
        }

        public string GetUniqueUserId() => _hashedRotatingUserId;

        private string GetUniqueRotatingUserId()
        {
            // We rotate it yearly to honor EU privacy regulations but to also keep it about the same.
            var userId = GetUserId() + GetMACAddress();
            return $"{userId}{DateTime.Now.Year}";
        }

        private string GetUserId()
        {
            return WindowsIdentity.GetCurrent().Name;
        }

        private string GetMACAddress()
        {
            using var networkAdapterClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
            using var networkAdapters = networkAdapterClass.GetInstances();
            // This stays "unknown" when no adapter has IPEnabled set to true. Otherwise only the
            // first such adapter's address is kept, because later matches fail the "unknown" test.
            string macAddress = "unknown";
            foreach (var adapter in networkAdapters)
            {
                if (macAddress == "unknown" && (bool)adapter["IPEnabled"])
                {
                    macAddress = adapter["MacAddress"].ToString();
                }
                adapter.Dispose();
            }
            return macAddress;
        }
    }
}
