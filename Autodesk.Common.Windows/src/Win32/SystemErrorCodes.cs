/*
 * Names Win32 system error codes as constants so that returned error values can be compared by
 * name rather than raw number; being internal, they are visible only within this assembly.
 */
using System;

namespace Autodesk.Common.Windows.Win32
{
    internal static class SystemErrorCodes
    {
        public const Int32 Success = 0;
        public const Int32 InvalidHandle = 6;
        public const Int32 OutOfMemory = 14;
        public const Int32 WriteFault = 29;
        public const Int32 SemaphoreTimeout = 121;
        public const Int32 BadArguments = 160;
        public const Int32 MoreData = 234;
        public const Int32 MaxSessionsReached = 353;
    }
}
