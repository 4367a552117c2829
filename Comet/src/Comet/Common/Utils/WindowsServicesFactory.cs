using System;
using System.Collections.Generic;
using System.Linq;
namespace Comet.Common.Utils
{
    public class WindowsServicesFactory : IServicesFactory 
    {
        private static readonly Lazy<WindowsServicesFactory> _lazy = new Lazy<WindowsServicesFactory>(() => new WindowsServicesFactory());
        public static WindowsServicesFactory Instance { get { return _lazy.Value; } }
    
        /// <summary>
        /// Caches one service per requested type, so repeated lookups for IRegistryService return
        /// the same WindowsRegistryService object.
        /// </summary>
        private static Dictionary<Type,Object> _instanceMap = new Dictionary<Type, object>();
        private static readonly object _locker = new object();

        public virtual T GetServiceInstance<T>()
        {
            lock (_locker)
            {
                // Any type not assignable from IRegistryService is rejected with
                // InvalidOperationException, and nothing is cached for it.
                if(!_instanceMap.Keys.Contains(typeof(T)))
                {
                    if (typeof(IRegistryService).IsAssignableFrom(typeof(T)))
                    {
                        Object instance = new WindowsRegistryService();
                        _instanceMap.Add(typeof(T), instance);
                        return (T)instance;
                    }
                    else
                        throw new InvalidOperationException("unidentifiable type");
                }
                // Reached only when the type is already cached, since a new entry returns above.
                // The read stays inside the lock, so it never meets another thread's write.
                return (T)_instanceMap[typeof(T)];
            }
        }
    }
}
