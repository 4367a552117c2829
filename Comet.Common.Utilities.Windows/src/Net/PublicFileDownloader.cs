using Autodesk.Common.IO;
using Comet.Common.Utilities.Exceptions;
using Comet.Common.Utilities.ExtensionMethods;
using Comet.Common.Utilities.IO;
using Comet.Common.Utilities.Shell;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Autodesk.Extensions;
using System.Globalization;
using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Utilities.Net
{
	/// <summary>
	/// Handles download of a file
	/// </summary>
	public class PublicFileDownloader
	{
		private readonly ProxyWrapper _proxyDownloader;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Comet.Common.Utilities.Net.PublicFileDownloader"/> class.
		/// </summary>
		/// <param name="uriOfFileToDownload">File uri to be downloaded</param>
		/// <param name="proxyDownloader">The proxy downloader to be used for downloading the file from the network</param>
		/// <param name="fileContentValidator">Optional. Validates the file received from the web site. Pass Null only if critical regression exist
		/// that can't be delayed until the a new version is released.</param>
		public PublicFileDownloader(Uri uriOfFileToDownload, [NotNull]ProxyWrapper proxyDownloader, [JetBrains.Annotations.NotNull]IFileContentValidator fileContentValidator)
		{
			_proxyDownloader = proxyDownloader ?? throw new ArgumentNullException(nameof(proxyDownloader));
			UriOfFileToDownload = uriOfFileToDownload ?? throw new ArgumentNullException(nameof(uriOfFileToDownload));
			FileContentValidator = fileContentValidator;
		}

		/// <summary>
		/// Gets the URI of file to download.
		/// </summary>
		/// <value>
		/// The URI of file to download.
		/// </value>
		public Uri UriOfFileToDownload { get; }

		/// <summary>
		/// Gets the file content validator.
		/// </summary>
		/// <value>
		/// The file content validator.
		/// </value>
		public IFileContentValidator FileContentValidator { get; }

		/// <summary>
		/// Never throws. Every failure is returned as a DownloadedFileInformation with its result
		/// and error.
		/// </summary>
		public DownloadedFileInformation DownloadFile()
		{
			try
			{
				if (UriOfFileToDownload.IsFile)
				{
					return RetrieveFromLocalFile(UriOfFileToDownload.LocalPath);
				}
				else
				{
					if (!Internet.IsInternetConnectionAvailable())
					{
						return CreateFailureResult(DownloadFileResult.NoInternetConnection, new ExpectedException("Internet unavailable"));
					}

					return RetrieveFromWebFile(UriOfFileToDownload);
				}
			}
			catch (Exception e)
			{
				return CreateFailureResult(DownloadFileResult.Error, e);
			}
		}

		private static DownloadedFileInformation CreateFailureResult(DownloadFileResult result, Exception ex)
		{
			// Timeouts and HTTP transport failures are wrapped as ExpectedException, with the
			// original kept as the inner exception.
			if (ex is System.Threading.Tasks.TaskCanceledException
			    || ex is System.Net.Http.HttpRequestException)
			{
				//replace the exception with a safer one
				ex = new ExpectedException(ex.Message, ex);
			}

			return new DownloadedFileInformation(result, ex);
		}

		private DownloadedFileInformation RetrieveFromLocalFile(string filePath)
		{
			return RetrieveFromMemory(System.IO.File.ReadAllText(filePath));
		}

		private DownloadedFileInformation RetrieveFromWebFile(Uri uri)
		{
			//do not cache the CDN
			var uriUnique = new Uri(GetUniqueUrl(uri.OriginalString));
			// Runs on the thread pool and blocks for the result, so a caller on the UI thread does
			// not wait on its own context.
			using var response = Task.Run(() => _proxyDownloader.DownloadAsync(uriUnique)).GetSynchronousResult();

			if (response.IsSuccessStatusCode)
			{
				var taskResult = response.Content.ReadAsStringAsync();
				return RetrieveFromMemory(taskResult.GetSynchronousResult());
			}
			else
			{
				// A non-success status becomes an Error result carrying the status code and reason
				// phrase. The body is not read.
				return new DownloadedFileInformation(DownloadFileResult.Error,
					new ExpectedException(response.ReasonPhrase, "HttpResponse", response.StatusCode.ToString(), response.ReasonPhrase));
			}
		}

		/// <summary>
		/// Contents that fail validation are never returned, and a null validator accepts
		/// everything.
		/// </summary>
		private DownloadedFileInformation RetrieveFromMemory(string fileContents)
		{
			if(FileContentValidator == null
				|| FileContentValidator.IsValidFileContent(fileContents))
			{
				return new DownloadedFileInformation(fileContents);
			}
			else
			{
				return new DownloadedFileInformation(DownloadFileResult.InvalidFileContent, 
					new System.Security.Cryptography.CryptographicUnexpectedOperationException("signature verification of the update file failed"));
			}
		}

		/// <summary>
		/// Adds or overwrites a "v" query parameter with a new Guid, so each request has a distinct
		/// URL and a CDN cache is not served.
		/// </summary>
		private static string GetUniqueUrl(string url)
		{
			if (string.IsNullOrWhiteSpace(url))
			{
				throw new ArgumentNullException(nameof(url));
			}

			var builder = new UriBuilder(url);
			var queryParameters = System.Web.HttpUtility.ParseQueryString(builder.Query);

			// Add the parameter that makes the URI unique.
			queryParameters["v"] = System.Guid.NewGuid()
				.ToString("D", CultureInfo.InvariantCulture);

			// Keeps any existing query parameters. For example, ?a=1 becomes ?a=1&v=<guid>.
			builder.Query = queryParameters.ToString();
			return builder.ToString();
		}
	}
}
