using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

using System.Diagnostics.CodeAnalysis;

using Autodesk.Common.IO;

using Comet.Common.Contracts.Interfaces;
using System.IO;

namespace Comet.Common.Utilities
{
	/// <summary>
	/// This is a simple util class that provides methods to be able to do operations on a file's Alternate Data Streams (ADS).
	/// </summary>
	public class AlternateDataStreamsOperations : IAlternateDataStreamsOperations
	{
		/// <summary>
		/// The path is opened through the native call rather than a FileStream path constructor so
		/// that a stream suffix such as C:\foo.txt:adsName reaches the file system. The returned
		/// handle is then wrapped in a FileStream.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern SafeFileHandle CreateFile(string lpFileName, FileAccess dwDesiredAccess, FileShare dwShareMode, IntPtr lpSecurityAttributes, FileMode dwCreationDisposition, int dwFlagsAndAttributes, IntPtr hTemplateFile);

		/// <summary>
		/// Writes a string to the ADS stream.
		/// </summary>
		/// <param name="adsPath">The path to the ADS stream: E.g. C:\foo.png:comet or just NTFS ADS: C:\foo.txt:adsName</param>
		/// <param name="contents">Contents of the ADS stream. E.g. comet syncVersion: 818ee27a3af19e58bc1ab23a49b621879e73ba9f</param>
		/// <returns>True on success false on failure.</returns>
		public bool WriteToAdsStream(FilePath adsPath, string contents)
		{
			try
			{
				// FileShare.None keeps other readers and writers out while the stream is written.
				// Create adds the named stream when the file does not have it yet, and empties it when it does.
				using (FileStream adsStream = CreateFileStream(adsPath.Value, FileAccess.Write, FileMode.Create, FileShare.None))
				using (StreamWriter streamWriter = new StreamWriter(adsStream))
				{
					// WriteLine appends a line terminator, so ReadFromAdsStream returns the
					// contents followed by a newline.
					streamWriter.WriteLine(contents);
				}

				// Every expected failure below returns false instead of throwing, so callers only
				// learn success or failure.
				return true;
			}
			catch (ArgumentException)
			{
				//argument issues cannot be handled
				return false;
			}
			catch (ObjectDisposedException)
			{
				// Cannot handle this being disposed
				return false;
			}
			catch (IOException)
			{
				//already being used or file doesnt exist anymore
				return false;
			}
			catch (System.Security.SecurityException)
			{
				//access denied just like UnauthorizedAccessException
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				//access denied, cant handle this
				return false;
			}
		}

		/// <summary>
		/// Reads a string from the designated ADS stream.
		/// </summary>
		/// <param name="adsPath">The path to the ADS stream: E.g. C:\foo.png:comet or just NTFS ADS: C:\foo.txt:adsName</param>
		/// <returns>
		/// Null if a file does not have this ADS stream.  
		/// Null for anything we can't handle.
		/// </returns>
		public string? ReadFromAdsStream(FilePath adsPath)
		{
			try
			{
				// FileMode.Open fails when the file has no such stream, which arrives here as an
				// IOException and yields null. Disposing the reader also closes the FileStream and
				// its handle.
				using (StreamReader streamReader = new StreamReader(CreateFileStream(adsPath.Value, FileAccess.Read, FileMode.Open, FileShare.Read)))
					return streamReader.ReadToEnd();
			}
			catch (ArgumentException)
			{
				//argument issues cannot be handled
				return null;
			}
			catch (OutOfMemoryException)
			{
				//cant handle this
				return null;
			}
			catch (IOException)
			{
				//already being used or file doesnt exist anymore
				return null;
			}
			catch (System.Security.SecurityException)
			{
				//access denied just like UnauthorizedAccessException
				return null;
			}
			catch (UnauthorizedAccessException)
			{
				//access denied, cant handle this
				return null;
			}
		}

		#region Private Methods

		/// <summary>
		/// Creates a FileStream around a file.
		/// </summary>
		private static FileStream CreateFileStream(string path, FileAccess access, FileMode mode, FileShare share)
		{
			SafeFileHandle safeHandle = CreateFile(path, access, share, IntPtr.Zero, mode, 0, IntPtr.Zero);

			// The Win32Exception is built immediately so that it picks up the last error left by
			// the failed CreateFile, which SetLastError = true preserves.
			if (safeHandle.IsInvalid)
				throw new IOException("Could not open file stream.", new System.ComponentModel.Win32Exception());

			// The access passed here must agree with the access the handle was opened with.
			return new FileStream(safeHandle, access);
		}

		#endregion Private Methods
	}
}
