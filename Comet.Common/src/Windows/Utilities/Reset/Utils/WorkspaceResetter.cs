/*
 * Deletes the current user's local workspace folders. The candidate list joins the workspace paths
 * held in the registry with fixed current and legacy locations expanded from the user profile.
 * Each existing folder is deleted, read-only files included. Folders that do not exist are skipped
 * and left out of the result. The first folder that cannot be fully removed ends the run with an
 * exception naming the innermost paths left behind.
 */
namespace Comet.Common.Windows.Utilities.Reset.Utils
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Autodesk.Common.IO;
	using Autodesk.Common.Logging;
	using Autodesk.Extensions;
	using Comet.Common.Contracts.Interfaces;
	using Comet.Common.Utilities.Interfaces;
	using Comet.Common.Windows.Utilities.Reset.Exceptions;
	using IEnvironment = Comet.Common.Contracts.Interfaces.IEnvironment;
	using IFileSystem = Autodesk.Common.IO.IFileSystem;

	sealed class WorkspaceResetter : IWorkspaceResetter
	{
		readonly IFileSystem _fileSystem;
		readonly IProductProcessUtils _productProcessUtils;
		readonly IFileSystemUtils _fileSystemUtils;
		readonly ILogger _logger;
		readonly ICometRegistry _cometRegistry;
		readonly IEnvironment _environment;

		readonly string[] DefaultWorkspacePaths = {
			@"%userprofile%\DC\ACCDocs",
			@"%userprofile%\DC\ADrive",
			@"%userprofile%\DC\Fusion",

			//legacy
			@"%userprofile%\ACCDocs",
			@"%userprofile%\ADrive",
			@"%userprofile%\BIMTeam",
			@"%userprofile%\Fusion",
		};

		public WorkspaceResetter(IFileSystem fileSystem, IFileSystemUtils fileSystemUtils, IProductProcessUtils productProcessUtils, ILogger logger, ICometRegistry cometRegistry, IEnvironment environment)
		{
			Check.IsNotNull(fileSystem, nameof(fileSystem));
			Check.IsNotNull(fileSystemUtils, nameof(fileSystemUtils));
			Check.IsNotNull(productProcessUtils, nameof(productProcessUtils));
			Check.IsNotNull(logger, nameof(logger));
			Check.IsNotNull(cometRegistry, nameof(cometRegistry));
			Check.IsNotNull(environment, nameof(environment));

			_fileSystem = fileSystem;
			_fileSystemUtils = fileSystemUtils;
			_productProcessUtils = productProcessUtils;
			_logger = logger;
			_cometRegistry = cometRegistry;
			_environment = environment;
		}

		public WorkspaceResetterResult ResetCurrentUser()
		{
			_productProcessUtils.ThrowIfProductIsRunning();

			// ToList forces each removal immediately and in order. Only folders that existed and
			// were fully deleted end up in the list.
			var removed = GetWorkspacePaths()
				.Where(RemoveWorkspace)
				.ToList();
			return new WorkspaceResetterResult(removed);
		}

		IEnumerable<string> GetWorkspacePaths()
		{
			// Union drops exact duplicates, so a registry path equal to an expanded default is
			// tried only once. It uses default string equality, which is case-sensitive.
			return _cometRegistry.GetCometWorkspacePaths()
				.Union(DefaultWorkspacePaths.Select(p => _environment.ExpandEnvironmentVariables(p)));
		}

		bool RemoveWorkspace(string workspaceRoot)
		{
			if (_fileSystem.DirectoryExists(workspaceRoot))
			{
				var dirsRemaining = _fileSystemUtils.DeleteDirectoryWithReadOnlyFiles(
					workspaceRoot,
					_logger);
				ThrowIfWorkspaceRemaining(dirsRemaining);
				return true;
			}
			return false;
		}

		void ThrowIfWorkspaceRemaining(IEnumerable<string> dirsRemaining)
		{
			if (dirsRemaining.Any())
			{
				throw new UnableToRemoveFilesException(GetFileTreeLeafs(dirsRemaining));
			}
		}

		IEnumerable<string> GetFileTreeLeafs(IEnumerable<string> fileNodes)
		{
			// Keeps only the paths that are not the parent of another leftover. Example: leftovers
			// root\W, root\W\a and root\W\a\f give the parents root, root\W and root\W\a, which
			// leaves only root\W\a\f.
			var nodeParents = new HashSet<string>(fileNodes.Select(s => _fileSystem.PathGetDirectoryName(s)));
			return fileNodes.Where(node => !nodeParents.Contains(node)).ToList();
		}
	}

	public sealed class WorkspaceResetterResult
	{
		public IEnumerable<string> WorkspacesCleared { get; }

		public WorkspaceResetterResult(IEnumerable<string> workspacesCleared)
		{
			Check.IsNotNull(workspacesCleared, nameof(workspacesCleared));

			WorkspacesCleared = workspacesCleared;
		}
	}
}
