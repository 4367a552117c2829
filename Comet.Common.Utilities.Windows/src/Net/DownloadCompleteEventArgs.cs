using System;

namespace Comet.Common.Utilities.Net
{
	/// <summary>
	/// Event args of a completed download
	/// </summary>
	public class DownloadCompleteEventArgs : EventArgs
	{
		/// <summary>
		/// The source is PublicLocation only when there are contents. Otherwise it is the enum's
		/// default value.
		/// </summary>
		internal DownloadCompleteEventArgs(DownloadedFileInformation downloadResult, bool hasChanged)
			: this(downloadResult.FileContents, hasChanged, 
			!string.IsNullOrEmpty(downloadResult.FileContents) ? FileContentSource.PublicLocation : default(FileContentSource),
			downloadResult.Result, downloadResult.Error)
		{

		}

		/// <summary>
		/// Result and Error always describe the original download, even when the contents came from
		/// the cache or the default file.
		/// </summary>
		internal DownloadCompleteEventArgs(string fileContents, bool hasChanged, FileContentSource source, DownloadFileResult originalResult, Exception errorOnOriginalDownload)
		{
			this.Result = originalResult;
			this.Error = errorOnOriginalDownload;
			this.FileContents = fileContents;
			this.HasChanged = hasChanged;
			this.FileContentSource = source;
		}

		/// <summary>
		/// Gets the result of the original download.
		/// </summary>
		/// <value>
		/// The result of the original download.
		/// </value>
		/// <remarks>
		/// This is not a calculation of whether the result was successful
		/// but rather shows what was the outcome of the last original
		/// download. It may be a success regardless if the data was
		/// loaded from the remote location or from a cached resource.
		/// </remarks>
		public DownloadFileResult Result { get; }

		/// <summary>
		/// Gets the error if there was a problem downloading the updated file.
		/// </summary>
		/// <value>
		/// The error.
		/// </value>
		public Exception Error { get; }

		/// <summary>
		/// Gets the content of the updated file.
		/// </summary>
		/// <value>
		/// The content of the updated file.
		/// </value>
		public string FileContents { get; }

		/// <summary>
		/// Checks if the downloaded data is different from the data previously downloaded.
		/// </summary>
		/// <value>
		///   <c>true</c> if the file has changed; otherwise, <c>false</c>.
		/// </value>
		public bool HasChanged { get; }

		/// <summary>
		/// Gets the file content source.
		/// </summary>
		/// <value>
		/// The file content source.
		/// </value>
		public FileContentSource FileContentSource { get; }
	}
}
