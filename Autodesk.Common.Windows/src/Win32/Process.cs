/*
 * Takes a module snapshot of a process and reads the name of the first module it lists, or returns
 * null when either the snapshot or the read fails.
 */
using static Autodesk.Common.Windows.Win32.NativeMethods.Process;

namespace Autodesk.Common.Windows.Win32
{
    public static partial class NativeHelpers
    {
        public static class Process
        {
            public static string GetProcessFirstModuleName(int processId)
            {
                // szModule is the module name without a path; the null-conditional passes null
                // through when no module could be read.
                return GetFirstModule(processId)?.szModule;
            }

            private static ModuleEntry32? GetFirstModule(int processId)
            {
                // Both module flags are set so that, from a 64-bit caller, the modules of a 32-bit
                // process are listed as well.
                var ss = NativeMethods.Process.CreateToolhelp32Snapshot(SnapshotFlags.TH32CS_SNAPMODULE | SnapshotFlags.TH32CS_SNAPMODULE32, processId);

                if (ss == NativeMethods.Process.INVALID_HANDLE_VALUE)
                {
                    return null;
                }

                // dwSize must hold the struct size before Module32First is called, or the call
                // rejects the entry.
                ModuleEntry32 managedModule = new ModuleEntry32()
                {
                    dwSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(ModuleEntry32)),
                };

                try
                {
                    if (!NativeMethods.Process.Module32First(ss, ref managedModule))
                    {
                        return null;
                    }

                    return managedModule;
                }
                finally
                {
                    // The snapshot handle is closed on every path.
                    NativeMethods.Process.CloseHandle(ss);
                }
            }
        }
    }
}
