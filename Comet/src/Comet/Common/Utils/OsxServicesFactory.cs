/*
 * Hands out one shared service object per requested type on macOS, through a lazily built
 * singleton factory. The cache of created objects and its lock are static, so every caller shares
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Comet.Common.Utils
{
    public class OsxServicesFactory : IServicesFactory
    {
        private static readonly Lazy<OsxServicesFactory> _lazy = new Lazy<OsxServicesFactory>(() => new OsxServicesFactory());
        public static OsxServicesFactory Instance { get { return _lazy.Value; } }
        private static Dictionary<Type, object> _instanceMap = new Dictionary<Type, object>();
        private static readonly object _locker = new object();

        /// Get the singleton object of the service in the type
        /// T: Registry service type
        public T GetServiceInstance<T>()
        {
            lock (_locker)
            {
                // The cache key is the exact requested type, so asking for IRegistryService and
                // for OsxRegistryService gives two separate objects.
                if (!_instanceMap.Keys.Contains(typeof(T)))
                {
                    if (typeof(IRegistryService).IsAssignableFrom(typeof(T)))
                    {
                        var newObject = new OsxRegistryService();
                        _instanceMap.Add(typeof(T), newObject);
                        return (T)(object)newObject;
                    }
                    // Any type that does not implement IRegistryService is rejected here, and
                    // nothing is cached for it.
                    throw new InvalidOperationException("unidentifiable type");
                }
                else
                {
                    return (T)_instanceMap[typeof(T)];
                }
            }
        }
    }
}
