/*
 * Builds the dependency injection container for the utility, registering each service as a
 * singleton. It then resolves the console program and returns its result as the process exit code.
 * ConsoleProgram and ResetLogic get all their constructor arguments from this container, so each
 * interface they take must be registered here or by the AddResetServiceCollection and AddAnalytics
 * extension calls.
 */
using Autodesk.Common;
using Autodesk.Common.IO;
using Autodesk.Common.Logging;
using Comet.AlphaIO;
using Comet.Common.Analytics.ExtensionMethods;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.Analytics;
using Comet.Common.Utilities.Interfaces;
using Comet.Common.Utilities.IO;
using Comet.Common.Utilities.Logging;
using Comet.Common.Utilities.Process;
using Comet.Common.Utilities.Win32;
using Comet.Common.Windows;
using Comet.Common.Windows.Utilities.Reset.ExtensionMethods;
using Microsoft.Extensions.DependencyInjection;
using ResetDesktopConnector.Analytics;
using ResetDesktopConnector.IO;
using ResetDesktopConnector.Reset;
using ResetDesktopConnector.Utils;
using System;

namespace ResetDesktopConnector
{
    internal static class Program
    {
        /// <summary>
        /// STAThread puts the main thread in a single-threaded COM apartment, which some Windows
        /// shell and COM APIs require.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            // GetRequiredService throws if IConsoleProgram or any of its dependencies cannot be
            // resolved; the returned Result value is cast straight to the int exit code.
            return (int)RegisterDependencies()
                            .GetRequiredService<IConsoleProgram>()
                            .Run(args);
        }

        private static ServiceProvider RegisterDependencies()
        {
            var collection = new ServiceCollection();

            // Console
            collection.AddSingleton<Comet.Common.Utilities.Interfaces.IConsole, Comet.Common.Utilities.IO.ConsoleImplementation>();

            // Reset Utilities
            collection.AddSingleton<IUserInput, UserInput>();
            // Singletons are created on first resolution, so registration order here does not
            // decide construction order; the whole dependency graph is built when Main resolves
            // IConsoleProgram.
            collection.AddSingleton<IConsoleProgram, ConsoleProgram>();
            collection.AddSingleton<IResetUtilityProcessUtils, ResetUtilityProcessUtils>();
            collection.AddSingleton<IArgParser, ArgParser>();
            collection.AddSingleton<IHelpLauncher, HelpLauncher>();
            collection.AddSingleton<IResetLogic, ResetLogic>();
            collection.AddSingleton<IResetMessaging, ResetMessaging>();
            collection.AddSingleton<IUtilityAnalytics, UtilityAnalytics>();

            // Misc Win Utilities
            collection.AddSingleton<Autodesk.Common.Logging.ILogger, EmptyLogger>();
            // Two unrelated IFileSystem interfaces exist, so both names are fully qualified, and
            // each needs its own registration.
            collection.AddSingleton<Autodesk.Common.IO.IFileSystem, AlphaIOFileSystem>();
            collection.AddSingleton<Comet.Common.Contracts.Interfaces.IFileSystem, Comet.Common.Utilities.FileSystem>();
            collection.AddSingleton<IFileSystemUtils, FileSystemUtils>();
            collection.AddSingleton<IDirectory, Autodesk.Common.IO.Implementation.Directory>();
            collection.AddSingleton<IStorageProvider, StorageProvider>();
            collection.AddSingleton<ICometRegistry, CometRegistry>();
            collection.AddSingleton<IProcessMethods, ProcessMethods>();
            collection.AddResetServiceCollection();

            // Analytics
            collection.AddSingleton<IEnvironmentProvider, EnvironmentProvider>();
            collection.AddSingleton<IAnalyticsIdGenerator, GoogleAnalyticsMachineIdGenerator>();
            collection.AddSingleton<IDataCollectionOptIn, DataCollectionOptIn>();
            collection.AddSingleton<IAdpAnalytics, AdpDesktopSdk>();
            collection.AddAnalytics();

            // Sync Root Utilities
            collection.AddSingleton<ICometSyncRoot, CometSyncRoot>();

            return collection.BuildServiceProvider();
        }
    }
}
