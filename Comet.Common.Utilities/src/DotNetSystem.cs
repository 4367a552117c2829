/*
 * Implements ISystem by handing each call straight to the local clock and the Uri constructor.
 */
using System;

namespace Comet.Common.Utilities
{
    public sealed class DotNetSystem : ISystem
    {
        public DateTime DateTimeNow => DateTime.Now;

        public Uri CreateUri(string uriString, UriKind uriKind)
        {
            return new Uri(uriString, uriKind);
        }
    }
}
