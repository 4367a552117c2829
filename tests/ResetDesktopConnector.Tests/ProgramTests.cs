/*
 * Drives the reset program end to end on this machine, with each test instance getting its own
 * temporary home. The constructor points the per-user variables at that home, makes
 * RuntimeInformation report Windows, and takes Program's container through reflection before
 * capturing console output. Tests either run IConsoleProgram from that container, mostly with -p,
 * or build ConsoleProgram or ResetLogic through ActivatorUtilities with fakes that take the place
 * of single services. PrepareHome seeds folders, registry keys and sync roots and registers
 * cleanup actions. Dispose undoes all of this in a fixed order.
 */
using System;
using Autodesk.Extensions;
using Comet.Common.Contracts.Currency;
using Comet.Common.Utilities.Reset.Utils;
using ResetDesktopConnector.Analytics;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.Interfaces;
using Comet.Common.Windows.Utilities.Reset.Utils;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using ResetDesktopConnector.IO;
using ResetDesktopConnector.Reset;
using Windows.Storage.Provider;
using Xunit;

// The tests share the registry, the sync roots and the running processes of this machine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ResetDesktopConnector.Tests
{
    /// <summary>
    /// ConsoleProgram as Program builds it, on a home of the test's own, with the machine set up as
    /// the Windows host stand-in sets it up. Where the console's keys or the help address are needed, those two
    /// services are handed in and the rest comes from Program's container.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets a fresh, uniquely named
        /// home.
        /// </summary>
        private readonly string _home = Path.Combine(Path.GetTempPath(), "reset-program-" + Guid.NewGuid().ToString("N"));
        private readonly string _local;
        private readonly ServiceProvider _services;
        private readonly StringWriter _output = new StringWriter();
        /// <summary>
        /// Captured before Console.SetOut so that Dispose can put the real console back.
        /// </summary>
        private readonly TextWriter _previousOutput = Console.Out;
        private readonly List<Process> _processes = new List<Process>();
        /// <summary>
        /// Filled by PrepareHome and run by Dispose in the order added; they restore shared
        /// registry and sync-root state.
        /// </summary>
        private readonly List<Action> _cleanUp = new List<Action>();

        public ProgramTests()
        {
            _local = Path.Combine(_home, "local");
            Directory.CreateDirectory(_local);
            // Set before the container is built so that paths derived from these variables land
            // under the test home. PrepareMachine below keeps them, because it sets only variables
            // that are missing.
            Environment.SetEnvironmentVariable("userprofile", _home);
            Environment.SetEnvironmentVariable("localappdata", _local);
            // On Linux, the local application data folder follows XDG_DATA_HOME, so it resolves to
            // the same place as localappdata.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _local);
            // Applies to the test's own application domain, because these tests call the program
            // directly rather than through Launcher.Run.
            WindowsHost.Launcher.ReportWindows();
            WindowsHost.Launcher.PrepareMachine();
            // Reflection on the non-public, parameterless static RegisterDependencies; renaming
            // that method breaks every test here. The cast lets Dispose dispose the container.
            _services = (ServiceProvider)typeof(ConsoleProgram).Assembly.GetType("ResetDesktopConnector.Program")
                .GetMethod("RegisterDependencies", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            // The program's console writes land in _output, which the tests search with Contains.
            Console.SetOut(_output);
        }

        public void Dispose()
        {
            Console.SetOut(_previousOutput);
            // The sleep copies run from files under _home, so they are killed before the home is
            // deleted.
            _processes.ForEach(p => p.Kill());
            // Runs before the container is disposed, because some actions use the registry service
            // taken from it.
            _cleanUp.ForEach(c => c());
            _services.Dispose();
            // Last step, so nothing still running or registered points into the deleted tree.
            Directory.Delete(_home, true);
        }

        [Fact]
        public void CheckRejectsNullWithTheArgumentName()
        {
            Assert.Equal("value", Assert.Throws<ArgumentNullException>(() => Check.IsNotNull<object>(null, "value")).ParamName);
        }

        [Theory]
        [InlineData("-x")]
        [InlineData("bare")]
        public void AnUnknownFlagOrABareWordEndsWithExitCodeOneAndTheMessage(string argument)
        {
            // Any argument other than a known flag gives Fail, with the message written to the
            // console rather than an exception.
            Assert.Equal(Result.Fail, _services.GetRequiredService<IConsoleProgram>().Run(new[] { argument }));
            Assert.Contains("Unexpected argument. Use -h for help.", _output.ToString());
        }

        [Fact]
        public void WorkspaceFoldersFromTheRegistryAndTheDefaultsAreRemovedWithTheirReadOnlyFiles()
        {
            var registered = Path.Combine(_home, "registered");
            // Built with backslashes, in the Windows form the resetter reports, so the assertions
            // below can compare it as an exact string.
            var byDefault = _home + @"\DC\ACCDocs";
            Directory.CreateDirectory(Path.Combine(registered, "sub"));
            Directory.CreateDirectory(byDefault);
            var readOnly = Path.Combine(registered, "sub", "file.txt");
            File.WriteAllText(readOnly, "x");
            // Read-only, so the removal must clear the attribute before it can delete the file.
            File.SetAttributes(readOnly, FileAttributes.ReadOnly);
            var registry = _services.GetRequiredService<ICometRegistry>();
            // The registered paths are machine-wide, so the earlier list is restored in finally.
            var previous = registry.GetCometWorkspacePaths().ToList();
            registry.SetCometWorkspacePaths(new[] { registered });
            try
            {
                Assert.Equal(new[] { registered }, registry.GetCometWorkspacePaths());

                // Calls the resetter alone, without the console program or its process checks.
                var cleared = _services.GetRequiredService<IWorkspaceResetter>().ResetCurrentUser().WorkspacesCleared.ToList();

                Assert.Contains(registered, cleared);
                Assert.Contains(byDefault, cleared);
                Assert.False(Directory.Exists(registered));
                Assert.False(Directory.Exists(byDefault));
            }
            finally
            {
                registry.SetCometWorkspacePaths(previous);
            }
        }

        [Fact]
        public void APathThatCannotBeRemovedIsReported()
        {
            var tree = Path.Combine(_home, "tree");
            Directory.CreateDirectory(Path.Combine(tree, "kept"));
            var notDeleted = new HashSet<string>();

            // The filter skips any path ending in kept; notDeleted collects what stays.
            new Autodesk.Common.IO.Implementation.Directory().DeleteDirectoryWithReadOnlyFiles(tree, true, false,
                (path, _, __) => path.EndsWith("kept") ? Autodesk.Common.IO.Directory.DeleteFilterResult.Skip : Autodesk.Common.IO.Directory.DeleteFilterResult.Delete,
                null, notDeleted, null);

            // The parent is reported as well, since it cannot go while a child remains; ordered by
            // length, tree/kept comes before tree.
            Assert.Equal(new[] { Path.Combine(tree, "kept"), tree }, notDeleted.OrderByDescending(p => p.Length));
            Assert.True(Directory.Exists(Path.Combine(tree, "kept")));
        }

        [Fact]
        public void UsageEventsCarryTheStepAndTheExceptionAndNothingIsSentWithoutConsent()
        {
            var recorder = new RecordingAnalytics();
            // The recorder stands in for the sending analytics, so events are inspected and
            // nothing leaves the machine.
            var analytics = new UtilityAnalytics(recorder);

            analytics.RecordProgramStart();
            analytics.RecordResetExpectedFailure(new IOException("locked"), ResetStep.Database);

            Assert.Equal(new[] { "ResetUtilityStarted", "ResetExpectedFailure" }, recorder.Events.Select(e => e.Action));
            Assert.All(recorder.Events, e => Assert.Equal("ResetUtility", e.Category));
            Assert.Equal("Database", recorder.Events[1].Label);
            // The exception's message is carried in one of the event's custom dimensions.
            Assert.Contains("locked", recorder.Events[1].CustomDimensions[(AnalyticsCustomDimensions)4]);
            // No test grants consent, so the container's opt-in must report that nothing may be
            // collected.
            Assert.False(_services.GetRequiredService<IDataCollectionOptIn>().CanCollectData());
        }

        [Fact]
        public void AccessSecurityAndIOErrorsGetTheGenericMessageAndOthersNone()
        {
            // The console has no keys queued, and Dequeue would throw on an empty queue, so these
            // calls must read no key.
            var messaging = new ResetMessaging(new KeyConsole());
            var generic = "Access to a file or registry key was denied or failed. Close Desktop Connector and try again, or run the reset as administrator.";

            Assert.Equal(generic, messaging.GetResetExceptionMessage(new UnauthorizedAccessException()));
            Assert.Equal(generic, messaging.GetResetExceptionMessage(new System.Security.SecurityException()));
            // DirectoryNotFoundException derives from IOException, so it gets the generic message
            // too.
            Assert.Equal(generic, messaging.GetResetExceptionMessage(new DirectoryNotFoundException()));
            Assert.Null(messaging.GetResetExceptionMessage(new InvalidOperationException()));
        }

        [Fact]
        public void HelpFlagOpensTheLocalizedHelpAddress()
        {
            var processes = new RecordingProcessMethods();

            // Only the single-argument Start is recorded; the other process methods throw, so help
            // must use that overload.
            var result = Program(helpLauncher: new HelpLauncher(processes)).Run(new[] { "-h" });

            Assert.Equal(Result.Success, result);
            Assert.Equal(new[] { "https://help.vendor.example/view/CONNECT/EN-US/?guid=Desktop_Connector_Utilities" }, processes.Started);
        }

        [Fact]
        public void MenuShowsHelpThenExitsAndOtherKeysPromptAgain()
        {
            var processes = new RecordingProcessMethods();
            // x is not a menu key and brings the prompt again, 2 opens help once, and 3 ends the
            // run; KeysLeft of 0 shows that all three were read.
            var console = new KeyConsole('x', '2', '3');

            var result = Program(console, new HelpLauncher(processes)).Run(new string[0]);

            Assert.Equal(Result.Success, result);
            Assert.Single(processes.Started);
            Assert.Equal(0, console.KeysLeft);
            Assert.Contains("Please press 1 to reset, 2 for help or 3 to exit.", console.Output);
        }

        [Fact]
        public void AnotherInstanceRunningIsRefused()
        {
            StartProcessNamed("ResetDesktopConnector");
            // The second start reuses the copied file; each call adds a separate process with that
            // name.
            StartProcessNamed("ResetDesktopConnector");

            var result = _services.GetRequiredService<IConsoleProgram>().Run(new[] { "-p" });

            Assert.Equal(Result.Fail, result);
            Assert.Contains("Another reset is already running.", _output.ToString());
        }

        [Fact]
        public void PromptlessResetRemovesOurStateAndKeepsTheRest()
        {
            var home = PrepareHome();

            var result = _services.GetRequiredService<IConsoleProgram>().Run(new[] { "-p" });

            var printed = _output.ToString();
            // The printed output serves as the failure message, so a failed run shows what the
            // program reported.
            Assert.True(result == Result.Success, printed);
            Assert.False(Directory.Exists(home.Workspace));
            Assert.False(Directory.Exists(home.DefaultWorkspace));
            Assert.False(Directory.Exists(home.Database));
            Assert.False(Directory.Exists(home.RenamedDatabase));
            Assert.False(Directory.Exists(home.Instance));
            Assert.False(Directory.Exists(home.UserSettings));
            Assert.True(Directory.Exists(home.Kept));
            // The namespace entry's default value, Fusion, is one of ShellExtensionUnregistrar's
            // drive names, so its class key goes; Another Drive is not one, so the foreign entry
            // stays.
            Assert.Null(Registry.CurrentUser.OpenSubKey(home.OurShellKey));
            Assert.Null(Registry.CurrentUser.OpenSubKey(home.OurShellClass));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(home.ForeignShellKey));
            var syncRoots = StorageProviderSyncRootManager.GetCurrentSyncRoots().Select(s => s.Id).ToList();
            // The two ids share the random part and differ only in their provider prefix, so only
            // the prefix decides what is removed.
            Assert.DoesNotContain(home.OurSyncRoot, syncRoots, StringComparer.OrdinalIgnoreCase);
            Assert.Contains(home.ForeignSyncRoot, syncRoots, StringComparer.OrdinalIgnoreCase);
            Assert.Contains("Workspace removed at " + home.Workspace, printed);
            Assert.Contains("Sync root removed: " + home.OurSyncRoot, printed);
            Assert.Contains(@"Database removed from %LOCALAPPDATA%\Autodesk\Desktop Connector", printed);
            // Lines are split on the newline character and trimmed, so a carriage return before it
            // does not affect the count.
            Assert.Equal(7, printed.Split('\n').Count(l => l.Trim() == "Success"));
        }

        [Fact]
        public void TheResetStopsBeforeRemovingAnythingWhileTheProductRuns()
        {
            var home = PrepareHome();
            // A process with the tray application's name is enough for the program to refuse; the
            // assertions after it show that nothing was removed.
            StartProcessNamed("DesktopConnector.Applications.Tray");

            var result = _services.GetRequiredService<IConsoleProgram>().Run(new[] { "-p" });

            Assert.Equal(Result.Fail, result);
            Assert.Contains("Desktop Connector is running.", _output.ToString());
            Assert.True(Directory.Exists(home.Workspace));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(home.OurShellKey));
        }

        [Fact]
        public void FilesThatCannotBeRemovedAreListed()
        {
            var home = PrepareHome();
            var locked = Path.Combine(home.Workspace, "locked.txt");
            File.WriteAllText(locked, "x");
            // chattr +i makes the file immutable, so deleting it fails. The finally block clears
            // the flag, otherwise Dispose could not delete the home.
            Run("chattr", "+i " + locked);
            try
            {
                var result = _services.GetRequiredService<IConsoleProgram>().Run(new[] { "-p" });

                Assert.Equal(Result.Fail, result);
                Assert.Contains("The following files could not be removed.", _output.ToString());
                Assert.Contains(locked, _output.ToString());
            }
            finally
            {
                Run("chattr", "-i " + locked);
            }
        }

        [Fact]
        public void AnUnexpectedExceptionPropagatesOutOfRun()
        {
            // The throwing resetter is passed explicitly and every other constructor argument
            // comes from the container; the cast to IResetLogic lets ActivatorUtilities match the
            // ConsoleProgram parameter of that type.
            var resetLogic = ActivatorUtilities.CreateInstance<ResetLogic>(_services, new ThrowingWorkspaceResetter());
            var program = ActivatorUtilities.CreateInstance<ConsoleProgram>(_services, (IResetLogic)resetLogic);

            // An exception that is not an access, security or IO error is not turned into Fail; it
            // leaves Run.
            Assert.Throws<InvalidOperationException>(() => program.Run(new[] { "-p" }));
        }

        private ConsoleProgram Program(KeyConsole console = null, IHelpLauncher helpLauncher = null)
        {
            // Each given object replaces the container's service for the constructor parameter of
            // its type. The casts make the fake console match IConsole, and UserInput reads keys
            // from that same fake.
            var arguments = new List<object>();
            if (console != null)
            {
                arguments.Add((IConsole)console);
                arguments.Add((IUserInput)new UserInput(console));
            }
            if (helpLauncher != null)
            {
                arguments.Add(helpLauncher);
            }
            return ActivatorUtilities.CreateInstance<ConsoleProgram>(_services, arguments.ToArray());
        }

        private PreparedHome PrepareHome()
        {
            var id = Guid.NewGuid().ToString("N");
            var shellId = "{" + Guid.NewGuid() + "}";
            var data = Path.Combine(_local, "Autodesk");
            // Kept, named v3a beside v3, must survive the removal of a folder whose name is its
            // prefix. The database is present both under its plain name and under a name with a
            // suffix.
            var home = new PreparedHome
            {
                Workspace = Path.Combine(_home, "workspace"),
                DefaultWorkspace = _home + @"\Fusion",
                Database = Path.Combine(data, "Desktop Connector", "Data"),
                RenamedDatabase = Path.Combine(data, "Desktop Connector", "Data_20240101000000"),
                Instance = Path.Combine(data, "Desktop Connector", "v3"),
                Kept = Path.Combine(data, "Desktop Connector", "v3a"),
                UserSettings = Path.Combine(data, "DesktopConnector.Applicat_Url_abc"),
                OurShellKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\MyComputer\NameSpace\" + shellId,
                OurShellClass = @"Software\Classes\CLSID\" + shellId,
                ForeignShellKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\MyComputer\NameSpace\{" + Guid.NewGuid() + "}",
                OurSyncRoot = "DesktopConnector!S-1-5-21!" + id,
                ForeignSyncRoot = "OtherProvider!S-1-5-21!" + id,
            };
            foreach (var folder in new[] { home.Workspace, home.DefaultWorkspace, home.Database, home.RenamedDatabase, home.Instance, home.Kept, home.UserSettings })
            {
                Directory.CreateDirectory(folder);
            }
            var readOnly = Path.Combine(home.Database, "store.db");
            File.WriteAllText(readOnly, "x");
            // The read-only file forces the database removal to clear attributes.
            File.SetAttributes(readOnly, FileAttributes.ReadOnly);
            var registry = _services.GetRequiredService<ICometRegistry>();
            var workspaces = registry.GetCometWorkspacePaths().ToList();
            registry.SetCometWorkspacePaths(new[] { home.Workspace });
            _cleanUp.Add(() => registry.SetCometWorkspacePaths(workspaces));
            // false lets the delete pass quietly when the reset has already removed the key.
            _cleanUp.Add(() => Registry.CurrentUser.DeleteSubKeyTree(home.OurShellKey, false));
            _cleanUp.Add(() => Registry.CurrentUser.DeleteSubKeyTree(home.OurShellClass, false));
            _cleanUp.Add(() => Registry.CurrentUser.DeleteSubKeyTree(home.ForeignShellKey, false));
            // Filtered to ids that still exist, because the stub's Unregister throws for an
            // unknown id; ToList finishes reading the roots before any is deleted.
            _cleanUp.Add(() => StorageProviderSyncRootManager.GetCurrentSyncRoots().Where(r => r.Id == home.OurSyncRoot || r.Id == home.ForeignSyncRoot).ToList().ForEach(r => StorageProviderSyncRootManager.Unregister(r.Id)));
            // Sets the default value, which is what the unregistrar compares against its drive
            // names.
            Registry.CurrentUser.CreateSubKey(home.OurShellKey).SetValue("", "Fusion");
            Registry.CurrentUser.CreateSubKey(home.OurShellClass).SetValue("", "Cloud folder");
            Registry.CurrentUser.CreateSubKey(home.ForeignShellKey).SetValue("", "Another Drive");
            StorageProviderSyncRootManager.Register(new StorageProviderSyncRootInfo { Id = home.OurSyncRoot });
            StorageProviderSyncRootManager.Register(new StorageProviderSyncRootInfo { Id = home.ForeignSyncRoot });
            return home;
        }

        private void StartProcessNamed(string name)
        {
            var copy = Path.Combine(_home, name);
            // Reuses the copy when a test starts a second process under the same name.
            if (!File.Exists(copy))
            {
                // A copy of sleep renamed to the wanted name gives a process whose name the
                // program's check will see; the chmod makes sure the copy can be executed.
                File.Copy("/bin/sleep", copy);
                Run("chmod", "+x " + copy);
            }
            // The argument 60 keeps the process alive beyond the test; Dispose kills it.
            _processes.Add(Process.Start(copy, "60"));
            // Gives the process a moment to start before the program looks for it.
            System.Threading.Thread.Sleep(200);
        }

        private static void Run(string command, string arguments)
        {
            // Waits for the command to finish but does not check its exit code.
            using (var process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
            }
        }

        private sealed class PreparedHome
        {
            public string Workspace, DefaultWorkspace, Database, RenamedDatabase, Instance, Kept, UserSettings;
            public string OurShellKey, OurShellClass, ForeignShellKey, OurSyncRoot, ForeignSyncRoot;
        }

        private sealed class RecordingAnalytics : IAnalytics
        {
            public List<AnalyticsEvent> Events { get; } = new List<AnalyticsEvent>();

            /// <summary>
            /// Drops the value of nonInteractiveEvent; only category, action, label and value are
            /// kept.
            /// </summary>
            public void TrackEvent(string category, string action, string label, long value, bool nonInteractiveEvent = false) => Events.Add(new AnalyticsEvent(category, action, label, value));

            public void TrackEvent(AnalyticsEvent analyticsEvent) => Events.Add(analyticsEvent);

            public void TrackEvent(IEnumerable<AnalyticsEvent> analyticsEvents) => Events.AddRange(analyticsEvents);

            public System.Threading.Tasks.Task TrackEventWithTask(IEnumerable<AnalyticsEvent> analyticsEvents)
            {
                Events.AddRange(analyticsEvents);
                return System.Threading.Tasks.Task.CompletedTask;
            }
        }

        private sealed class KeyConsole : IConsole
        {
            private readonly Queue<char> _keys;
            private readonly StringWriter _output = new StringWriter();

            public KeyConsole(params char[] keys)
            {
                _keys = new Queue<char>(keys);
            }

            public int KeysLeft => _keys.Count;

            public string Output => _output.ToString();

            public ConsoleColor ForegroundColor { get; set; }

            public void WriteLine(string message) => _output.WriteLine(message);

            public void Write(string message) => _output.Write(message);

            public void WriteInColor(string message, ConsoleColor color) => _output.Write(message);

            public void WriteLineInColor(string message, ConsoleColor color) => _output.WriteLine(message);

            /// <summary>
            /// Replays the queued characters in order; a read past the last key throws, which makes
            /// extra prompts fail the test.
            /// </summary>
            public ConsoleKeyInfo ReadKey() => new ConsoleKeyInfo(_keys.Dequeue(), ConsoleKey.NoName, false, false, false);
        }

        private sealed class RecordingProcessMethods : IProcessMethods
        {
            public List<string> Started { get; } = new List<string>();

            public IProcess Start(string filename)
            {
                Started.Add(filename);
                // Returns null, since the help path does not use the returned process in these
                // tests.
                return null;
            }

            public IProcess Start(string fileName, string arguments) => throw new NotSupportedException();

            public IProcess Start(ProcessStartInfo startInfo) => throw new NotSupportedException();

            public IProcess[] GetProcessesByName(string name) => throw new NotSupportedException();

            public IProcess GetCurrentProcess() => throw new NotSupportedException();

            public IProcess GetProcessById(int processId) => throw new NotSupportedException();

            public IProcess[] GetProcesses() => throw new NotSupportedException();
        }

        private sealed class ThrowingWorkspaceResetter : IWorkspaceResetter
        {
            /// <summary>
            /// Throws as soon as the reset reaches the workspace step, so that the program's
            /// handling of unexpected exceptions is exercised.
            /// </summary>
            public WorkspaceResetterResult ResetCurrentUser() => throw new InvalidOperationException("unexpected");
        }
    }
}
