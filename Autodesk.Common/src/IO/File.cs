using System;
using System.IO;
using Autodesk.Common.Logging;
using Microsoft.VisualBasic.FileIO;

namespace Autodesk.Common.IO
{
	/// <summary>
	/// File removal that reports failure by its result instead of throwing.
	/// </summary>
	public static class File
	{
		public static bool SafeDelete(string path, bool sendToRecycleBin)
		{
			return SafeDelete(path, sendToRecycleBin, null);
		}

		/// <summary>
		/// Returns true when the file is gone (or was never there), false when it could not be
		/// removed; a read-only file is made writable first.
		/// </summary>
		public static bool SafeDelete(string path, bool sendToRecycleBin, ILogger logger)
		{
			if (sendToRecycleBin)
			{
				return SilentRecycle(path);
			}
			try
			{
				if (System.IO.File.Exists(path))
				{
					Directory.ClearReadOnly(path);
					System.IO.File.Delete(path);
				}
				return true;
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				logger?.Log(LogType.Error, null, null, ex, "Unable to delete {Path}", path);
				return false;
			}
		}

		/// <summary>
		/// Sends the file to the recycle bin without any dialog; false when that fails.
		/// </summary>
		public static bool SilentRecycle(string path)
		{
			try
			{
				FileSystem.DeleteFile(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin, UICancelOption.ThrowException);
				return true;
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is OperationCanceledException || ex is NotSupportedException)
			{
				return false;
			}
		}
	}
}
