/*
 * Reports how long the user has been idle, measured from the tick count of the last keyboard or
 * mouse input.
 */
using System;
using System.Runtime.InteropServices;

namespace Autodesk.Common.Windows.Win32
{
    public static partial class NativeHelpers
    {
        public static class Hardware
        {
            public static TimeSpan GetIdleTime()
            {
                WindowsStructs.LASTINPUTINFO lastInputInfo = new WindowsStructs.LASTINPUTINFO();
                lastInputInfo.cbSize = (uint)Marshal.SizeOf(lastInputInfo);

                NativeMethods.HardWare.GetLastInputInfo(ref lastInputInfo);
                // Both tick counts are 32-bit and wrap about every 49.7 days, yet unchecked uint
                // subtraction still gives the gap: with now at 5 and last input at 4294967291, the
                // result is 10 ms.
                return TimeSpan.FromMilliseconds(unchecked((uint)Environment.TickCount - lastInputInfo.dwTime));
            }
        }
    }
}
