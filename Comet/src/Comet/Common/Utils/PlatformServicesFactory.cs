/*
 * Lazily created singleton that picks the services factory for the running operating system. On
 * Windows it returns the Windows factory singleton; on every other platform, macOS included, it
 * throws PlatformNotSupportedException.
 */
using System;
using System.Runtime.InteropServices;

namespace Comet.Common.Utils
{
    public class PlatformServicesFactory
    {
        /// <summary>
        /// Lazy&lt;T&gt; built this way initializes thread-safely, so concurrent first callers
        /// share one instance.
        /// </summary>
        private static readonly Lazy<PlatformServicesFactory> _lazy = new Lazy<PlatformServicesFactory>(() => new PlatformServicesFactory());
        public static PlatformServicesFactory Instance { get { return _lazy.Value; } }

        private PlatformServicesFactory() { }

        public virtual IServicesFactory GetServicesFactory()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                return WindowsServicesFactory.Instance;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                throw new PlatformNotSupportedException();

            throw new PlatformNotSupportedException();
        }
    }
}
