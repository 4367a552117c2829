/*
 * Offers an Initialize step and returns a CultureInfo.
 */
using System.Globalization;

namespace Comet.Common.Contracts.Interfaces
{
    public interface ICultureInfoProvider
    {
        void Initialize();

        CultureInfo GetCultureInfo();
    }
}
