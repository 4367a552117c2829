/*
 * Abstraction that hands out a service implementation for a requested type T.
 */
namespace Comet.Common.Utils
{
    public interface IServicesFactory 
    {
        T GetServiceInstance<T>();
    }
}
