/*
 * Looks up the program Windows would use to open a given file or a given file extension, and
 * returns its path, or null when the shell lookup fails.
 */
using System.Text;

namespace Autodesk.Common.Windows.Win32
{
    public static partial class NativeHelpers
    {
        public static class Applications
        {
            public static string FindExecutable(string sourceFile)
            {
                // FindExecutable returns a value greater than 32 on success, and a value of 32 or
                // less is an error code, so the buffer is read only in the success case.
                const int HINSTANCE_SUCCESS = 32;

                // 260 characters matches the classic MAX_PATH size of the buffer the call writes
                // into.
                StringBuilder sb = new StringBuilder(260);
                if (NativeMethods.Applications.FindExecutable(sourceFile, string.Empty, sb) > HINSTANCE_SUCCESS)
                {
                    return sb.ToString();
                }

                return null;
            }

            public static string AssociatedExecutableForExtension(string extension)
            {
                NativeMethods.Applications.AssocF flags = NativeMethods.Applications.AssocF.Init_IgnoreUnknown;
                NativeMethods.Applications.AssocStr str = NativeMethods.Applications.AssocStr.Executable;
                uint size = 0;

                // The first call passes no buffer and only learns the size needed, including the
                // terminator. AssocQueryString reports that case with S_FALSE (1), so any other
                // result means no executable is known for the extension.
                if (NativeMethods.Applications.AssocQueryString(flags, str, extension, null, null, ref size) != 1)
                {
                    return null;
                }

                var sb = new StringBuilder((int)size);

                // The second call fills a buffer sized from the first call, and only S_OK (0)
                // counts as success.
                if (NativeMethods.Applications.AssocQueryString(flags, str, extension, null, sb, ref size) != 0)
                {
                    return null;
                }

                return sb.ToString();
            }
        }
    }
}
