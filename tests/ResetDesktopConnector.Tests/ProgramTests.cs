using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Autodesk.Extensions;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.Reset.Utils;
using Comet.Common.Utilities.Win32;
using Comet.Common.Windows.Utilities.Reset.Utils;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using ResetDesktopConnector.Analytics;
using ResetDesktopConnector.Reset;
using Windows.Storage.Provider;
using Xunit;

namespace ResetDesktopConnector.Tests
{
    /// <summary>
    /// Goes through the services as Program joins them, on a machine set up as the Windows host
    /// stand-in sets it up: RuntimeInformation reports Windows, %userprofile% and %localappdata%
    /// point at a folder of the test's own.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private readonly string _home = Path.Combine(Path.GetTempPath(), "reset-tests-" + Guid.NewGuid().ToString("N"));
        private readonly ServiceProvider _services;

        public ProgramTests()
        {
            typeof(RuntimeInformation).GetField("_osPlatform", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, OSPlatform.Windows);
            Directory.CreateDirectory(_home);
            Environment.SetEnvironmentVariable("userprofile", _home);
            Environment.SetEnvironmentVariable("localappdata", Path.Combine(_home, "local"));
            _services = (ServiceProvider)typeof(ConsoleProgram).Assembly.GetType("ResetDesktopConnector.Program")
                .GetMethod("RegisterDependencies", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        public void Dispose()
        {
            _services.Dispose();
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
            var output = new StringWriter();
            var previous = Console.Out;
            Console.SetOut(output);
            try
            {
                Assert.Equal(Result.Fail, _services.GetRequiredService<IConsoleProgram>().Run(new[] { argument }));
            }
            finally
            {
                Console.SetOut(previous);
            }
            Assert.Contains("Unexpected argument. Use -h for help.", output.ToString());
        }

        [Fact]
        public void OurShellExtensionKeysAreRemovedAndAForeignOneStays()
        {
            const string root = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Desktop\NameSpace";
            const string clsids = @"Software\Classes\CLSID";
            var ours = "{" + Guid.NewGuid() + "}";
            var foreign = "{" + Guid.NewGuid() + "}";
            Registry.CurrentUser.CreateSubKey($@"{root}\{ours}").SetValue("", "Autodesk Docs");
            Registry.CurrentUser.CreateSubKey($@"{clsids}\{ours}").SetValue("", "Autodesk Docs.ShellFolder class");
            Registry.CurrentUser.CreateSubKey($@"{root}\{foreign}").SetValue("", "Another Drive");
            try
            {
                var result = _services.GetRequiredService<IShellExtensionResetter>().ResetCurrentUser();

                Assert.Contains(result.RemovedRegistryKeys, k => k.Key.EndsWith(ours, StringComparison.OrdinalIgnoreCase));
                Assert.Null(Registry.CurrentUser.OpenSubKey($@"{root}\{ours}"));
                Assert.Null(Registry.CurrentUser.OpenSubKey($@"{clsids}\{ours}"));
                Assert.NotNull(Registry.CurrentUser.OpenSubKey($@"{root}\{foreign}"));
            }
            finally
            {
                Registry.CurrentUser.CreateSubKey(root).DeleteSubKeyTree(foreign, false);
            }
        }

        [Fact]
        public void OurSyncRootIsUnregisteredAndAForeignOneStays()
        {
            var ours = "DesktopConnector!S-1-5-21!" + Guid.NewGuid().ToString("N");
            var foreign = "OtherProvider!S-1-5-21!" + Guid.NewGuid().ToString("N");
            StorageProviderSyncRootManager.Register(new StorageProviderSyncRootInfo { Id = ours });
            StorageProviderSyncRootManager.Register(new StorageProviderSyncRootInfo { Id = foreign });
            try
            {
                var removed = _services.GetRequiredService<ISyncRootResetter>().ResetCurrentUser().RemovedSyncRoots.Select(s => s.Id).ToList();

                var left = StorageProviderSyncRootManager.GetCurrentSyncRoots().Select(s => s.Id).ToList();
                Assert.Contains(ours, removed, StringComparer.OrdinalIgnoreCase);
                Assert.DoesNotContain(ours, left, StringComparer.OrdinalIgnoreCase);
                Assert.Contains(foreign, left, StringComparer.OrdinalIgnoreCase);
            }
            finally
            {
                StorageProviderSyncRootManager.Unregister(foreign);
            }
        }

        [Fact]
        public void WorkspaceFoldersFromTheRegistryAndTheDefaultsAreRemovedWithTheirReadOnlyFiles()
        {
            var registered = Path.Combine(_home, "registered");
            var byDefault = _home + @"\DC\ACCDocs";
            Directory.CreateDirectory(Path.Combine(registered, "sub"));
            Directory.CreateDirectory(byDefault);
            var readOnly = Path.Combine(registered, "sub", "file.txt");
            File.WriteAllText(readOnly, "x");
            File.SetAttributes(readOnly, FileAttributes.ReadOnly);
            var registry = _services.GetRequiredService<ICometRegistry>();
            var previous = registry.GetCometWorkspacePaths().ToList();
            registry.SetCometWorkspacePaths(new[] { registered });
            try
            {
                Assert.Equal(new[] { registered }, registry.GetCometWorkspacePaths());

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
        public void ConfigurationFoldersMatchingTheRulesAreRemovedAndOthersStay()
        {
            var data = Path.Combine(_home, "local", "Autodesk");
            var instance = Path.Combine(data, "Desktop Connector", "v2");
            var notAnInstance = Path.Combine(data, "Desktop Connector", "v2a");
            var userSettings = Path.Combine(data, "DesktopConnector.Applicat_Url_abc");
            foreach (var folder in new[] { instance, notAnInstance, userSettings })
            {
                Directory.CreateDirectory(folder);
            }

            var removed = _services.GetRequiredService<IConfigResetter>().ResetCurrentUser().RemovedDirectories.ToList();

            Assert.Equal(2, removed.Count);
            Assert.False(Directory.Exists(instance));
            Assert.False(Directory.Exists(userSettings));
            Assert.True(Directory.Exists(notAnInstance));
        }

        [Fact]
        public void APathThatCannotBeRemovedIsReported()
        {
            var tree = Path.Combine(_home, "tree");
            Directory.CreateDirectory(Path.Combine(tree, "kept"));
            var notDeleted = new HashSet<string>();

            new Autodesk.Common.IO.Implementation.Directory().DeleteDirectoryWithReadOnlyFiles(tree, true, false,
                (path, _, __) => path.EndsWith("kept") ? Autodesk.Common.IO.Directory.DeleteFilterResult.Skip : Autodesk.Common.IO.Directory.DeleteFilterResult.Delete,
                null, notDeleted, null);

            Assert.Equal(new[] { Path.Combine(tree, "kept"), tree }, notDeleted.OrderByDescending(p => p.Length));
            Assert.True(Directory.Exists(Path.Combine(tree, "kept")));
        }

        [Fact]
        public void UsageEventsCarryTheStepAndTheExceptionAndNothingIsSentWithoutConsent()
        {
            var recorder = new RecordingAnalytics();
            var analytics = new UtilityAnalytics(recorder);

            analytics.RecordProgramStart();
            analytics.RecordResetExpectedFailure(new IOException("locked"), ResetStep.Database);

            Assert.Equal(new[] { "ResetUtilityStarted", "ResetExpectedFailure" }, recorder.Events.Select(e => e.Action));
            Assert.All(recorder.Events, e => Assert.Equal("ResetUtility", e.Category));
            Assert.Equal("Database", recorder.Events[1].Label);
            Assert.Contains("locked", recorder.Events[1].CustomDimensions[(AnalyticsCustomDimensions)4]);
            Assert.False(_services.GetRequiredService<IDataCollectionOptIn>().CanCollectData());
        }

        private sealed class RecordingAnalytics : IAnalytics
        {
            public List<AnalyticsEvent> Events { get; } = new List<AnalyticsEvent>();

            public void TrackEvent(string category, string action, string label, long value, bool nonInteractiveEvent = false) => Events.Add(new AnalyticsEvent(category, action, label, value));

            public void TrackEvent(AnalyticsEvent analyticsEvent) => Events.Add(analyticsEvent);

            public void TrackEvent(IEnumerable<AnalyticsEvent> analyticsEvents) => Events.AddRange(analyticsEvents);

            public System.Threading.Tasks.Task TrackEventWithTask(IEnumerable<AnalyticsEvent> analyticsEvents)
            {
                Events.AddRange(analyticsEvents);
                return System.Threading.Tasks.Task.CompletedTask;
            }
        }
    }
}
