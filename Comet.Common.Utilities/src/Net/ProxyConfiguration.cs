/*
 * Immutable proxy settings with value equality. Two configurations are equal when proxy type and
 * port match and the host names match ignoring case.
 */
using Comet.Common.Utilities.Exceptions;
using System;
using Comet.Common.Utilities;

namespace Comet.Common.Utilities.Net
{
    public class ProxyConfiguration
    {
        public ProxyConfiguration(ProxyType proxyType, string host, int port)
        {
            this.ProxyType = proxyType;
            this.Host = host;
            this.Port = port;
        }

        public ProxyType ProxyType { get; }
        public string Host { get; }
        public int Port { get; }
        /// <summary>
        /// Hashes only the host, with the same case-insensitive comparer Equals uses.
        /// Configurations that are equal therefore hash equally, and a null host hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return Host == null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(Host);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ProxyConfiguration objAsConfig))
            {
                return false;
            }
            if (!objAsConfig.ProxyType.Equals(this.ProxyType))
            {
                return false;
            }
            if (!string.Equals(objAsConfig.Host, this.Host, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            if (!objAsConfig.Port.Equals(this.Port))
            {
                return false;
            }
            return true;
        }
    }
}
