/*
 * Resolves a service by asking the singleton platform factory for its services factory.
 */
namespace Comet.Common.Utils
{
    public class PlatformServices
    {
        public static T GetInstanceOf<T>()
        {
            return PlatformServicesFactory.Instance.GetServicesFactory().GetServiceInstance<T>();
        }

        protected PlatformServices() { }
    }
}
