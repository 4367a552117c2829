using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using Autodesk.Common.IO;
using Autodesk.Common.Windows.Win32;

namespace Autodesk.Common.Windows.Installer
{
    /// <summary>
    /// Performs a Restart Manager Session.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Naming",
        "CA1724:TypeNamesShouldNotMatchNamespaces",
        Justification =
            "It's a reasonable name given it's job but threw CAR analyzer violation that wasn't a warning. To " +
            "avoid CI breaks we take modify the name so it no longer matches."
    )]
    public sealed class RestartManager : IDisposable
    {
        /// <summary>
        /// Values that define the types of application that are listed during a restart
        /// manager session.
        /// </summary>
        private enum RestartManagerApplicationType
        {
            /// <summary>
            /// Type indicates the service application is unknown.
            /// </summary>
            RmUnknownApp = 0,

            /// <summary>
            /// Indicates the type of application is a main window application.
            /// </summary>
            RmMainWindow = 1,

            /// <summary>
            /// Indicates the type of application is an other window application.
            /// </summary>
            RmOtherWindow = 2,

            /// <summary>
            /// Indicates the type of application is a service.
            /// </summary>
            RmService = 3,

            /// <summary>
            /// Indicates the type of application is the Windows Explorer.
            /// </summary>
            RmExplorer = 4,

            /// <summary>
            /// Indicates the type of application is a console application.
            /// </summary>
            RmConsole = 5,

            /// <summary>
            /// A critical application.
            /// </summary>
            RmCritical = 1000
        }

        /// <summary>
        /// Contains information about the restart manager.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RestartManagerProcessInfo
        {
            /// <summary>
            /// The unique id of the process.
            /// </summary>
            public RestartManagerUniqueProcess Process;

            /// <summary>
            /// Application name.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxAppNameSize + 1)]
            public string strAppName;

            /// <summary>
            /// Short name of the service.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxServiceNameSize + 1)]
            public string strServiceShortName;

            /// <summary>
            /// Application type.
            /// </summary>
            public RestartManagerApplicationType ApplicationType;

            /// <summary>
            /// App status.
            /// </summary>
            public uint AppStatus;

            /// <summary>
            /// Terminal Services session ID.
            /// </summary>
            public uint TSSessionId;

            /// <summary>
            /// TRUE if the app can be restarted.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bRestartable;
        }

        /// <summary>
        /// Contains a unique identifier for a process.
        /// </summary>
        private struct RestartManagerUniqueProcess
        {
            /// <summary>
            /// Process Identifer.
            /// </summary>
            public int dwProcessId;

            /// <summary>
            /// Start Time of the process.
            /// </summary>
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        /// <summary>
        /// The reason the system is to be rebooted. (None by default)
        /// </summary>
        private const int RebootReasonNone = 0;

        /// <summary>
        /// The marshalled string fields reserve one extra character for the terminator, giving 256
        /// and 64.
        /// </summary>
        private const int MaxAppNameSize = 255;
        private const int MaxServiceNameSize = 63;
        /// <summary>
        /// This is the Win32 error ERROR_MORE_DATA, which RmGetList returns when the array is too
        /// small.
        /// </summary>
        private const int ErrorMoreData = 234;
        private uint _sessionHandle;

        internal RestartManager()
        {
            // The session is opened in the constructor, so every instance must be disposed to end
            // it.
            _sessionHandle = StartSession();
        }

        /// <summary>
        /// Returns a list of processes locking the given FilePath
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "0",
            Justification = "False positive"
        )]
        public static List<System.Diagnostics.Process> GetLockingProcesses(FilePath filePath)
        {
            // The using block ends the session even if registration or listing throws.
            using (var manager = new RestartManager())
            {
                manager.RegisterFileResource(filePath);
                return manager.GetProcessesUsingRegisteredResources();
            }
        }

        /// <summary>
        /// Ends the restart manager session.
        /// </summary>
        public void Dispose()
        {
            if (_sessionHandle != 0)
            {
                // Failure to end the session throws from Dispose. The handle is then left nonzero,
                // so a later Dispose tries again.
                EndSession(_sessionHandle);
                _sessionHandle = 0;
            }
        }

        /// <summary>
        /// Fills a collection of processes that are using a resource the we are registered
        /// as.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "Incorrect FxCop"
        )]
        private List<System.Diagnostics.Process> GetProcessesUsingRegisteredResources()
        {
            var results = new List<System.Diagnostics.Process>();

            var nProcInfoNeeded = 0u;
            var nProcInfo = 0u;
            var dwRebootReasons = 0u;

            // The first call passes no array, to learn the count. Zero locking processes returns
            // success and gives an empty list.
            var error = NativeMethods.RmGetList(_sessionHandle, out nProcInfoNeeded, ref nProcInfo,
                null, ref dwRebootReasons);
            if (error == ErrorMoreData)
            {
                // The pre-increment allows four sized attempts, with retry values 1 to 4. The list
                // can grow between calls, so the array is resized to the new needed count each
                // time. If every attempt still returns more data, the method returns an empty list
                // without an error.
                for (var retry = 0; ++retry < 5;)
                {
                    var aProcInfo = new RestartManagerProcessInfo[nProcInfoNeeded];

                    // On input this tells RmGetList the array capacity. On output it holds the
                    // number of entries filled, which bounds the loop below.
                    nProcInfo = nProcInfoNeeded;

                    error = NativeMethods.RmGetList(_sessionHandle, out nProcInfoNeeded, ref nProcInfo,
                        aProcInfo, ref dwRebootReasons);
                    if (error == ErrorMoreData)
                    {
                        Thread.Sleep(TimeSpan.FromMilliseconds(500.0));
                        continue;
                    }

                    SystemErrorCodeExceptions.ThrowOnError(error,
                        "Failure to get the details about the list of applications using registered resources.");

                    for (var i = 0u; i < nProcInfo; ++i)
                    {
                        try
                        {
                            // The PID may have exited, or been reused, between the listing and
                            // this lookup.
                            results.Add(System.Diagnostics.Process.GetProcessById(aProcInfo[i].Process.dwProcessId));
                        }
                        catch (ArgumentException)
                        {
                            // the process is not running anymore.
                        }
                    }

                    // The sized call succeeded, so no more retries are needed.
                    break;
                }
            }
            else
            {
                SystemErrorCodeExceptions.ThrowOnError(error,
                    "Failure to get info about the list of applications using registered resources.");
            }

            return results;
        }

        /// <summary>
        /// Registers this session with a file resource.
        /// </summary>
        /// <param name="filePath">The resources being registered for restart manager.</param>
        private void RegisterFileResource(FilePath filePath)
        {
            // Create an array of the file names
            var fileNames = new[] { filePath.Value };

            // Call Restart Manager API to register the file names
            var error = NativeMethods.RmRegisterResources(_sessionHandle, (uint)fileNames.Length,
                fileNames, 0u,
                null, 0u,
                null
            );

            SystemErrorCodeExceptions.ThrowOnError(error,
                "Unable to register resources with RestartManager for '" + filePath.Value + "'");
        }

        /// <summary>
        /// Starts a new session.
        /// </summary>
        /// <returns>The session identification code.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "Incorrect FxCop"
        )]
        private static uint StartSession()
        {
            // Create a new Globally Unique Identifier for the session.
            var handle = Guid.NewGuid().ToString("D", CultureInfo.InvariantCulture);

            var error = NativeMethods.RmStartSession(out var hSessionOut,
                RebootReasonNone,
                handle
            );

            SystemErrorCodeExceptions.ThrowOnError(error, "Unable to create RestartManager session");
            return hSessionOut;
        }

        /// <summary>
        /// Ends the current session.
        /// </summary>
        /// <param name="handle">The session identification code.</param>
        private static void EndSession(uint handle)
        {
            var error = NativeMethods.RmEndSession(handle);

            SystemErrorCodeExceptions.ThrowOnError(error, "Unable to end RestartManager session");
        }

        /// <summary>
        /// Native methods that are exclusive to the restart manager.
        /// </summary>
        private static class NativeMethods
        {
            /// <summary>
            /// Adds the specified resources to a restart manager session.
            /// </summary>
            /// <param name="pSessionHandle">A restart manager session handle.</param>
            /// <param name="nFiles">The number of elements in <paramref name="rgsFilenames" /> or zero if no files are being
            /// registered.</param>
            /// <param name="rgsFilenames">The address of an array of null-terminated strings that contain full file
            /// path names.</param>
            /// <param name="nApplications">The number of elements in <paramref name="rgApplications" /> or zero if no
            /// applications are being registered.</param>
            /// <param name="rgApplications">
            /// The address of an array of
            /// <see cref="RestartManagerUniqueProcess" /> structures that identify running
            /// applications.
            /// </param>
            /// <param name="nServices">The number of elements in <paramref name="rgsServiceNames" /> or zero if no
            /// services are being registered.</param>
            /// <param name="rgsServiceNames">
            /// Services and svchost.exe service groups to register for restart manager. This parameter
            /// should be NULL except for shutdown sequences. Formatting to register a service group is to prefix
            /// "svchost.exe." to the name of the service group.
            /// </param>
            /// <returns>If the function succeeds, the return value is System_Error_Codes.ERROR_SUCCESS</returns>
            [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
            [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
            internal static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames,
                uint nApplications, [In] RestartManagerUniqueProcess[] rgApplications, uint nServices,
                string[] rgsServiceNames
            );

            /// <summary>
            /// Starts a new Restart Manager session.
            /// </summary>
            /// <param name="pSessionHandle">The new restart manager session.</param>
            /// <param name="dwSessionFlags">Reserved. This parameter should be zero.</param>
            /// <param name="strSessionKey">A null-terminated string that contains a Globally Unique Identifier (GUID).</param>
            /// <returns>
            /// If the function succeeds, the return value is System_Error_Codes.ERROR_SUCCESS
            /// </returns>
            [DllImport("rstrtmgr.dll", CharSet = CharSet.Auto)]
            internal static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

            /// <summary>
            /// Ends a Restart Manager session.
            /// </summary>
            /// <param name="pSessionHandle">Handle to an existing Restart Manager session.</param>
            /// <returns>
            /// If the function succeeds, the return value is System_Error_Codes.ERROR_SUCCESS
            /// </returns>
            [DllImport("rstrtmgr.dll")]
            internal static extern int RmEndSession(uint pSessionHandle);

            /// <summary>
            /// Lists the applications that are using resources in a restart manager session.
            /// </summary>
            /// <param name="dwSessionHandle">The restart manager session.</param>
            /// <param name="pnProcInfoNeeded">Receives the number of RM_PROC_INFO structures needed to hold the
            /// information for all affected applications.</param>
            /// <param name="pnProcInfo">This value is set to the number of elements of RM_PROC_INFO in rgApplications.</param>
            /// <param name="rgAffectedApps">An array of RM_PROC_INFO structures that receive information for each application using resources in the
            /// current restart manager session.</param>
            /// <param name="lpdwRebootReasons">One or more values from the RM_REBOOT_REASON enumeration, combined with a bitwise OR.</param>
            /// <returns>
            /// If the function succeeds, the return value is System_Error_Codes.ERROR_SUCCESS
            /// </returns>
            [DllImport("rstrtmgr.dll")]
            internal static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo,
                [In] [Out] RestartManagerProcessInfo[] rgAffectedApps, ref uint lpdwRebootReasons
            );
        }
    }
}
