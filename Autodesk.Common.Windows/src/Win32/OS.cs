/*
 * Tells a server edition of Windows from a workstation by asking the OS whether its product type
 * equals workstation.
 */
using Autodesk.Common.Windows.Win32;

namespace Autodesk.Common.Windows.Win32
{
    public static partial class NativeHelpers
    {
        public static class OS
        {
            public static bool IsWindowsServer()
            {
                WindowsStructs.OSVERSIONINFOEXW osVersionInfo = new WindowsStructs.OSVERSIONINFOEXW(string.Empty)
                {
                    wProductType = WindowsConstants.ProductTypes.NTWorkstation
                };

                // The mask asks for an exact match on product type only, so VerifyVersionInfoW is
                // true on any workstation. The negation makes every other product type count as a
                // server, including a domain controller.
                ulong dwlConditionMask = NativeMethods.OS.VerSetConditionMask(0, WindowsConstants.VersionInformationProperty.ProductType, WindowsConstants.VersionConditionMask.Equal);
                return !NativeMethods.OS.VerifyVersionInfoW(ref osVersionInfo, WindowsConstants.VersionInformationProperty.ProductType, dwlConditionMask);
            }
        }
    }
}
