using System.Diagnostics.CodeAnalysis;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;

using static Autodesk.Common.Windows.Win32.NativeHelpers;
using Autodesk.Extensions;

using Comet.Common.Contracts.Interfaces;
using Vanara.PInvoke;

namespace Comet.Common.Utilities
{
	/// <summary>
	/// This is a thin pass-through to System.IO that lets callers depend on IFileSystem and be
	/// tested without touching disk.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public sealed class FileSystem : IFileSystem
	{
		#region Properties

		#region IFileSystem Members

		public bool DirectoryExists(string path)
		{
			return Directory.Exists(path);
		}

		public bool IsReparsePoint(string path)
		{
			// GetAttributes throws for a missing path rather than returning false.
			var attributes = GetAttributes(path);
			return attributes.HasFlag(FileAttributes.ReparsePoint);
		}

		public bool IsSubstpath(string path)
		{
			return Paths.IsSubstPath(path);
		}

		public bool FileExists(string path)
		{
			return File.Exists(path);
		}

		public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption)
		{
			// The enumeration is lazy, so access and IO errors can surface while iterating rather
			// than at this call.
			return Directory.EnumerateFiles(path, searchPattern, searchOption);
		}

		public FileAttributes GetAttributes(string path)
		{
			return File.GetAttributes(path);
		}

		public void SetAttributes(string path, FileAttributes attributes)
		{
			File.SetAttributes(path, attributes);
		}

		public long GetFileSize(string path)
		{
			// This throws FileNotFoundException when the path is missing or is a directory.
			return new FileInfo(path).Length;
		}

		public string GetDirectoryName(string directoryPath)
		{
			// This returns only the last path segment, for example "b" for C:\a\b. For a root such
			// as C:\ it returns the root itself.
			return new DirectoryInfo(directoryPath).Name;
		}

		public string? GetParentDirectoryFullName(string directoryPath)
		{
			// This returns null when directoryPath is a root.
			return Directory.GetParent(directoryPath)?.FullName;
		}

		public IEnumerable<string> GetDirectoryFiles(string directorypath)
		{
			var di = new DirectoryInfo(directorypath);
			// Only the top level is listed. The directory is read now, and the projection to full
			// paths is deferred.
			return di.GetFiles().ToPaths();
		}

		public IReadOnlyCollection<string> GetDirectoryFiles(string path, string searchPattern, SearchOption searchOption)
		{
			return Directory.GetFiles(path, searchPattern, searchOption);
		}

		public IEnumerable<string> GetSubDirectories(string directorypath)
		{
			var di = new DirectoryInfo(directorypath);
			return di.GetDirectories().ToPaths();
		}

		public IEnumerable<string> GetDirectories(string path, string searchPattern, SearchOption searchOption)
		{
			var directoryInfo = new DirectoryInfo(path);
			var dirs = directoryInfo.GetDirectories(searchPattern, searchOption);

			return dirs.ToPaths();
		}

		public void CopyFile(string sourceFileName, string destFileName, bool overwrite)
		{
			File.Copy(sourceFileName, destFileName, overwrite);
		}

		public void CopyFileWithReadLock(string sourceFileName, string destFileName)
		{
			// FileShare.ReadWrite lets the copy proceed while another process has the source open
			// for writing. The 81920-byte buffer matches the default size used by CopyTo, and
			// SequentialScan hints front-to-back reading. The destination uses CreateNew, so an
			// existing file makes this throw before any byte is copied.
			using (var sourceFileStream = new FileStream(sourceFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 81920, FileOptions.SequentialScan))
			using (var destinationFileStream = new FileStream(destFileName,FileMode.CreateNew,FileAccess.Write, FileShare.None))
			{
				try
				{
					sourceFileStream.CopyTo(destinationFileStream);
				}
				catch
				{
					// The destination was opened with FileShare.None, so it must be closed before
					// the partial copy can be deleted. The outer using disposes it a second time,
					// which is harmless. The original exception is then rethrown.
					destinationFileStream.Dispose();
					File.Delete(destFileName);
					throw;
				}
			}
		}

		public void CreateDirectory(string path)
		{
			Directory.CreateDirectory(path);
		}

		public void DirectoryDelete(string path, bool recursive = false)
		{
			Autodesk.Common.IO.Directory.DeleteDirectoryWithReadOnlyFiles(path, recursive);
		}

		public void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly, Func<string, HashSet<string>, object, Autodesk.Common.IO.Directory.DeleteFilterResult> okToDeleteFilter, object callbackData, HashSet<string> filesNotDeleted)
		{
			Autodesk.Common.IO.Directory.DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly, okToDeleteFilter, callbackData, filesNotDeleted);
		}

		public void FileDelete(string path)
		{
			System.IO.File.Delete(path);
		}

		public void FileSafeDelete(string path, bool sendToRecycleBin)
		{
			//The File.Delete might throw if the file is locked.
			bool wasFileDeleted = Autodesk.Common.IO.File.SafeDelete(path, sendToRecycleBin);
			// SafeDelete reports failure by returning false. Turning that into an IOException lets
			// callers handle it like any other IO failure.
			if(!wasFileDeleted)
				throw new IOException("Failed to SafeDelete file at path " + path);
		}

		public bool FileRecycle(string path)
		{
			// This won't throw if for example the file is locked, instead it will return false.
			// A false result means the file was not recycled; no exception is thrown.
			return Autodesk.Common.IO.File.SilentRecycle(path);
		}

		public void DirectoryMove(string from, string to)
		{
			Directory.Move(from, to);
		}

		public void FileMove(string from, string to)
		{
			File.Move(from, to);
		}

		public void KernelMoveFile(string from, string to)
		{
			if (!Kernel32.MoveFile(from, to))
			{
				// These PInvokes typically fail silently, and do not report a reason for the
				// failure, resulting in a difficult to diagnose situation, so let the user
				// know the reason that the PInvoke failed. This will throw an exception
				// describing the error.
				Win32Error error = Win32Error.GetLastError();
				((HRESULT)error).ThrowIfFailed();
				// This is reached only when the last error was success, so ThrowIfFailed did not
				// throw. It guarantees that a failed move never returns silently.
				throw new IOException($"KernelMoveFile failed to move '{from}' to '{to}', though no error code was provided.");
			}
		}

		public IReadOnlyList<IDriveInfo> GetDrives()
		{
			DriveInfo[] drives = DriveInfo.GetDrives();
			List<IDriveInfo> driveWrappers = new List<IDriveInfo>();
			// Each DriveInfo is wrapped, and AsReadOnly stops callers from altering the returned
			// list.
			driveWrappers.AddRange(drives.Select(CreateDriveInfoWrapper));
			return driveWrappers.AsReadOnly();
		}

		private static IDriveInfo CreateDriveInfoWrapper(DriveInfo driveInfo)
		{
			return new DriveInfoWrapper(driveInfo);
		}

		public void FileAppendAllText(string path, string contents)
		{
			File.AppendAllText(path, contents);
		}

		public void FileAppendAllLines(string path, IEnumerable<string> contents)
		{
			File.AppendAllLines(path, contents);
		}

		public void FileWriteAllText(string path, string contents)
		{
			File.WriteAllText(path, contents);
		}

		public void FileWriteAllLines(string path, IEnumerable<string> contents)
		{
			File.WriteAllLines(path, contents);
		}

		public Stream? FileOpenRead(string path)
		{
			return File.OpenRead(path);
		}

		public IFileInfo CreateFileInfo(string path)
		{
			// Constructing FileInfo does not touch the disk. Missing files only show up when
			// members such as Length are read.
			return new FileInfoWrapper(new FileInfo(path));
		}

		public IDirectoryInfo CreateDirectoryInfo(string path)
		{
			return new DirectoryInfoWrapper(new DirectoryInfo(path));
		}

		public IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern, SearchOption searchOption)
		{
			// The enumeration is lazy, so IO errors can appear during iteration.
			return Directory.EnumerateFileSystemEntries(path, searchPattern, searchOption);
		}

		public string[] DirectoryGetFileSystemEntries(string path)
		{
			return Directory.GetFileSystemEntries(path);
		}

		public string[] DirectoryGetDirectories(string path)
		{
			return Directory.GetDirectories(path);
		}		

		#endregion

		#endregion
	}

	/// <summary>
	/// This structure uses the decorator pattern to provide access to the DriveInfo object
	/// while implementing the IDriveInfo interface. This allows the users of IDriveInfo to be
	/// able to be tested. This should not be tested directly, it's used in FileSystem.
	/// </summary>
	internal readonly struct DriveInfoWrapper : IDriveInfo
	{
		public DriveInfoWrapper(DriveInfo driveInfo)
		{
			// A default(DriveInfoWrapper) bypasses this check and holds no DriveInfo.
			Check.IsNotNull(driveInfo, nameof(driveInfo));
			_driveInfo = driveInfo;
		}

		#region Properties

		/// <summary>
		/// Gets an <see cref="IDirectoryInfo"/> object that represents the root directory of the current drive.
		/// </summary>
		public IDirectoryInfo RootDirectory
		{
			get
			{
				return new DirectoryInfoWrapper(_driveInfo.RootDirectory);
			}
		}

		/// <summary>
		/// Gets the name of the file system, such as NTFS or FAT32.
		/// </summary>
		public string DriveFormat
		{
			get
			{
				// DriveFormat throws IOException for a drive that is not ready, such as an empty
				// optical drive.
				return _driveInfo.DriveFormat;
			}
		}

		#endregion

		#region Private Members

		private readonly DriveInfo _driveInfo;

		#endregion
	}

	/// <summary>
	/// This class uses the decorator pattern to provide access to the FileSystemInfo object
	/// while implementing the IFileSystemInfo interface. This class provides shared functionality
	/// for <see cref="FileInfoWrapper"/> and <see cref="DirectoryInfoWrapper"/>. This should not be tested
	/// directly, it's used in FileSystem to create <see cref="FileInfo"/> and
	/// <see cref="DirectoryInfo"/>.
	/// </summary>
	internal class FileSystemInfoWrapper : IFileSystemInfo
	{
		/// <summary>
		/// Creates a new instance of the <see cref="FileSystemInfoWrapper"/> class.
		/// </summary>
		public FileSystemInfoWrapper(FileSystemInfo fileSystemInfo)
		{
			// Null is rejected here, so every derived wrapper holds a non-null info object.
			_fileSystemInfo = fileSystemInfo ?? throw new ArgumentNullException(nameof(fileSystemInfo));
		}


		#region IFileSystemInfo Members

		/// <summary>
		/// Gets the date and time(in UTC time zone) that the file or folder was last written to.
		/// </summary>
		/// <returns>
		/// The date and time(in UTC time zone) the file or folder was last written to.
		/// </returns>
		public DateTime LastWriteTimeUtc
		{
			get
			{
				// FileSystemInfo caches its state after first access. This value and Exists may be
				// stale, because this wrapper offers no Refresh.
				return _fileSystemInfo.LastWriteTimeUtc;
			}
		}

		public DateTime CreationTimeUtc => _fileSystemInfo.CreationTimeUtc;

		/// <summary>
		/// Gets the name of the file or directory.
		/// </summary>
		/// <returns>
		/// The name of the file or directory.
		/// </returns>
		public string Name
		{
			get
			{
				return _fileSystemInfo.Name;
			}
		}

		/// <summary>
		/// Gets the full path of the directory or file.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> containing the full path.
		/// </returns>
		public string FullName
		{
			get
			{
				return _fileSystemInfo.FullName;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the file or directory exists.
		/// </summary>
		/// <returns>
		/// True if the file or directory exists; otherwise, false.
		/// </returns>
		public bool Exists
		{
			get
			{
				return _fileSystemInfo.Exists;
			}
		}

		#endregion

		private readonly FileSystemInfo _fileSystemInfo;
	}

	/// <summary>
	/// This class uses the decorator pattern to provide access to the DirectoryInfo object
	/// while implementing the IDirectoryInfo interface. This allows the users of IDirectoryInfo to be
	/// able to be tested. This should not be tested directly, it's used in FileSystem.
	/// </summary>
	internal sealed class DirectoryInfoWrapper : FileSystemInfoWrapper, IDirectoryInfo
	{
		#region Public Methods

		/// <summary>
		/// Creates a new insance  of IDirectoryInfo.
		/// </summary>
		/// <param name="directoryInfo">The DirectoryInfo object that we're wrapping.</param>
		public DirectoryInfoWrapper(DirectoryInfo directoryInfo)
			: base(directoryInfo)
		{
			//do nothing
		}

		#endregion
	}

	/// <summary>
	/// This class uses the decorator pattern to provide access to the FileInfo object
	/// while implementing the IFileInfo interface. This allows the users of IFileInfo to be
	/// able to be tested. This should not be tested directly, it's used in FileSystem.
	/// </summary>
	internal sealed class FileInfoWrapper : FileSystemInfoWrapper, IFileInfo
	{
		private readonly FileInfo _fileInfo;

		/// <summary>
		/// Creates a new insance  of IFileInfo.
		/// </summary>
		/// <param name="fileInfo">The FileInfo object that we're wrapping.</param>
		public FileInfoWrapper(FileInfo fileInfo)
			: base(fileInfo)
		{
			// The base constructor has already rejected null by the time this runs.
			_fileInfo = fileInfo ?? throw new ArgumentNullException(nameof(fileInfo));
		}


		#region IFileInfo Members

		/// <summary>
		/// Gets an instance of a parent directory.
		/// </summary>
		/// <returns>
		/// An <see cref="IDirectoryInfo"/> object representing the parent directory of this file.
		/// </returns>
		public IDirectoryInfo Directory
		{
			get
			{
				// This throws ArgumentNullException when the file path has no parent directory.
				return new DirectoryInfoWrapper(_fileInfo.Directory);
			}
		}

		/// <summary>
		/// This throws FileNotFoundException when the file does not exist at first access.
		/// </summary>
		public long Length => _fileInfo.Length;

		#endregion IFileInfo Members
	}

	#region FileSystemExtensionMethods

	/// <summary>
	/// Contains extension methods for FileSystem.
	/// </summary>
	internal static class FileSystemExtensionMethods
	{
		/// <summary>
		/// Converts a list of <see cref="DirectoryInfo"/> objects to a list of strings.
		/// Each string contains the full path to an element of the input list <paramref name="dis"/>.
		/// </summary>
		public static IEnumerable<string> ToPaths(this IEnumerable<DirectoryInfo> dis)
		{
			// This is deferred: FullName is read only when the result is enumerated.
			return dis.Select(di => di.FullName);
		}

		/// <summary>
		/// Converts a list of <see cref="FileInfo"/> objects to a list of strings.
		/// Each string contains the full path to an element of the input list <paramref name="fis"/>.
		/// </summary>
		public static IEnumerable<string> ToPaths(this IEnumerable<FileInfo> fis)
		{
			return fis.Select(fi => fi.FullName);
		}
	}

	#endregion FileSystemExtensionMethods
}
