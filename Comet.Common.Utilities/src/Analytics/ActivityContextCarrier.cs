/*
 * Holds one optional root ActivityContext. SetRootActivityContext overwrites it, and passing null
 * clears it so RootActivityContext reads null.
 */
using Comet.Common.Contracts.Interfaces;
using System.Diagnostics;

namespace Comet.Common.Utilities.Analytics
{
    public sealed class ActivityContextCarrier : IActivityContextCarrier
    {
        private ActivityContext? _rootActivityContext;

        public ActivityContext? RootActivityContext => _rootActivityContext;

        public void SetRootActivityContext(ActivityContext? context)
        {
            _rootActivityContext = context;
        }
    }
}
