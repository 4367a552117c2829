using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Threading;
using Comet.Common.Utilities.Configuration;
using Comet.Common.Utilities.Dialogs;

namespace Comet.Common.Utilities.Net
{
	/// <summary>
	/// Initialize the proxy settings for WebRequests. We recommend calling this from the Main method.
	/// </summary>
	public class ProxyWrapper
	{
		/// <summary>
		/// The proxy gets initialized exactly once and this variable keeps track of if the initialization has happened yet
		/// </summary>
		private static bool isProxySet = false;

		/// <summary>
		/// Guards only the Manual branch's swap of the global default proxy and its flag.
		/// </summary>
		private static readonly object proxyLockObject = new object();

		private static Dispatcher _mainDispatcher;

		/// <summary>
		/// This keeps track of the resolved value of the proxy configuration.
		/// </summary>
		public static ProxyConfiguration ProxyConfiguration { get; private set; }

		private readonly int _timeout;
		private readonly string _proxyDialogCaption;
		private readonly string _proxyDialogMessage;
		private readonly string _defaultUserName;

		/// <summary>
		/// Initializes the proxy settings for HTTP Web requests from the application in which they are called.
		/// </summary>
		/// <param name="mainDispatcher">The main dispatcher of the application in which this method has been called.</param>
		/// <param name="proxyType">The type of proxy to use</param>
		/// <param name="host">The domain name or IP address of the proxy server. Only required if proxyType is Manual</param>
		/// <param name="port">The port number of the proxy server. Only required if proxyType is Manual</param>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "The HttpClient doesn't own the handler.")]
		public static void InitializeProxy(Dispatcher mainDispatcher, ProxyType proxyType, string host, int port)
		{
			// Recorded before validation, so it keeps the requested values even if the Manual
			// checks below throw.
			ProxyConfiguration = new ProxyConfiguration(proxyType, host, port);

			_mainDispatcher = mainDispatcher;

			//If proxyType is set to none, we set WebRequest.DefaultWebProxy to an empty proxy, so we will not use proxy server for webrequests
			if (proxyType == ProxyType.None)
			{
				// An empty WebProxy has no address, so requests go direct instead of through any
				// system proxy.
				WebRequest.DefaultWebProxy = new WebProxy();
				isProxySet = true;
			}
			else if (proxyType == ProxyType.Manual)
			{
				if (string.IsNullOrEmpty(host))
				{
					// An empty host is rejected the same way as a null one.
					throw new ArgumentNullException(nameof(host));
				}

				// Zero and negative ports are rejected. Ports above 65535 are left for WebProxy to
				// handle.
				if (port <= 0)
				{
					throw new ArgumentOutOfRangeException(nameof(port));
				}

				lock (proxyLockObject)
				{
					WebRequest.DefaultWebProxy = new WebProxy(host, port);
					isProxySet = true;
				}
			}
			else if (proxyType == ProxyType.Windows)
			{
				// By setting the proxy to the system default before capturing the proxy host,
				// we're forcing that non-local machine URLs will have a route to something
				// which also forces proxy detection to happen if it hasn't previously been detected.
				WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();

				// Generate a random (unique) url in a known/valid TLD to attempt to force proxy detection.
				var probeUri = new Uri(
					string.Format(
					CultureInfo.CurrentCulture,
					"http://{0}.com",
					Guid.NewGuid().ToString("D", CultureInfo.InvariantCulture)));

				// A URL the proxy bypasses comes back unchanged. Because the host is a fresh Guid,
				// it cannot match a bypass entry by name.
				var resolvedProxyUri = WebRequest.DefaultWebProxy.GetProxy(probeUri);

				// A different URI means a proxy was resolved, so the configuration records its
				// host and port instead of the caller's.
				if (resolvedProxyUri != probeUri)
				{
					//We were able to determine there is a system proxy and we are using it.
					ProxyConfiguration = new ProxyConfiguration(proxyType, resolvedProxyUri.Host, resolvedProxyUri.Port);
				}
				//else, we didn't find a system proxy and will simply fall back to direct traffic.

				isProxySet = true;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProxyWrapper"/> class.
		/// </summary>
		/// <param name="timeout">The download timeout in seconds.</param>
		/// <param name="proxyDialogCaption">The caption of the proxy credentials dialog.</param>
		/// <param name="proxyDialogMessage">The message of the proxy credentials dialog.</param>
		/// <param name="defaultUserName">The user name suggested in the proxy credentials dialog.</param>
		public ProxyWrapper(int timeout, string proxyDialogCaption, string proxyDialogMessage, string defaultUserName)
		{
			if (string.IsNullOrEmpty(proxyDialogCaption))
			{
				throw new ArgumentNullException(nameof(proxyDialogCaption));
			}

			if (string.IsNullOrEmpty(proxyDialogMessage))
			{
				throw new ArgumentNullException(nameof(proxyDialogMessage));
			}

			// Instances read the process-wide default proxy, so InitializeProxy must have run
			// first.
			if (!isProxySet)
			{
				throw new InvalidOperationException("The proxy server has not been initialized. Call initialize before creating the first instance of the proxy downloader.");
			}

			_timeout = timeout;
			_proxyDialogCaption = proxyDialogCaption;
			_proxyDialogMessage = proxyDialogMessage;
			_defaultUserName = defaultUserName;
		}

		public async Task<HttpResponseMessage> DownloadAsync(Uri uri)
		{
			return await DownloadAsync(uri, parentWindowHandle: IntPtr.Zero).ConfigureAwait(continueOnCapturedContext: false);
		}

		[SuppressMessage("design", "CA1031:Do not catch general exception types", Justification = "Issue 245435")]
		public async Task<HttpResponseMessage> DownloadAsync(Uri uri, IntPtr parentWindowHandle)
		{
			if (UtilsConfigurationSettings.ProxyWrapperDownloadAsyncForceFailure)
			{
				throw new
				    InvalidOperationException("Forced download config file failure.")
				    {
					    Data = { { "Uri", uri.ToString() } }
				    };
			}

			// Takes whatever default proxy is current at call time, so later InitializeProxy calls
			// affect new downloads.
			var handler = new HttpClientHandler { Proxy = WebRequest.DefaultWebProxy };

			// _timeout is in seconds, e.g. 30 gives a TimeSpan of 00:00:30.
			using var client = new HttpClient(handler) { Timeout = new TimeSpan(0, 0, 0, _timeout) };

			var result = await client.GetAsync(uri).ConfigureAwait(continueOnCapturedContext: false);

			// Only a 407 triggers the credential prompt. Any other status is returned unchanged.
			if (result.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
			{
				// The prompt is UI and runs synchronously on the main dispatcher. With no
				// dispatcher there is no prompt, and the retry goes out without credentials.
				_mainDispatcher?.Invoke(() =>
				{
					var credentials = Credentials.PromptForCredentials(_proxyDialogCaption, _proxyDialogMessage, _defaultUserName, null, parentWindowHandle);
					handler.Proxy.Credentials = credentials;
				});

				// Retries exactly once. If the credentials are rejected again, that 407 is
				// returned to the caller.
				result = await client.GetAsync(uri).ConfigureAwait(continueOnCapturedContext: false);
			}

			return result;
		}
	}
}
