// Stand-in for the desktop analytics SDK's API (Autodesk.ADPDesktopSDK), which can't be had here.
// Only the members the program calls. It keeps its session and the tracked events in memory and
// reports no consent, so nothing is collected, unless a test's own call grants consent.
using System;
using System.Collections.Generic;
using Autodesk.ADPDesktopSDK.Facets;

namespace Autodesk.ADPDesktopSDK
{
	public static class ADPDesktopSDKAPI
	{
		const int Success = 0;
		const int NotOptedIn = 1;
		const int NotInitialized = 2;

		static readonly object _lock = new object();
		static readonly HashSet<string> _sessions = new HashSet<string>();
		static JsonValue _consent;

		/// <summary>Events tracked per session, in order.</summary>
		public static List<KeyValuePair<string, Core>> TrackedEvents { get; } = new List<KeyValuePair<string, Core>>();

		/// <summary>Test hook: the consent the user has given (true, or a list of consent entries); null for none.</summary>
		public static void SetConsentForTest(JsonValue consent)
		{
			lock (_lock) { _consent = consent; }
		}

		public static int Initialize(Product product, out string sessionId)
		{
			if (product == null) throw new ArgumentNullException(nameof(product));
			lock (_lock)
			{
				sessionId = Guid.NewGuid().ToString("N");
				_sessions.Add(sessionId);
			}
			return Success;
		}

		public static int SetHostProduct(string sessionId) => IsSession(sessionId) ? Success : NotInitialized;

		public static int UnInitialize(string sessionId)
		{
			lock (_lock) { return _sessions.Remove(sessionId) ? Success : NotInitialized; }
		}

		/// <summary>Success only when consent was given; the consent entries, if any, are handed back.</summary>
		public static int IsOptedIn(ref JsonValue consent)
		{
			lock (_lock)
			{
				if (_consent == null) return NotOptedIn;
				consent = _consent;
				return Success;
			}
		}

		/// <summary>The consent dialog is part of the host; here it counts as shown.</summary>
		public static int IsDialogShown() => Success;

		public static void DisplayDADialog(string localeId, bool isActiveNotification, IntPtr mainWindowHandle)
		{
		}

		public static int GetDeviceID(out string deviceId)
		{
			deviceId = Environment.MachineName;
			return Success;
		}

		public static int TrackEvent(string sessionId, Core eventData)
		{
			if (!IsSession(sessionId)) return NotInitialized;
			lock (_lock) { TrackedEvents.Add(new KeyValuePair<string, Core>(sessionId, eventData)); }
			return Success;
		}

		static bool IsSession(string sessionId)
		{
			lock (_lock) { return sessionId != null && _sessions.Contains(sessionId); }
		}
	}

	public sealed class Product
	{
		public string ProductLineName { get; set; }
		public string ProductReleaseId { get; set; }
		public string ProductMasterId { get; set; }
		public string ProductBuildId { get; set; }
		public string ProductIdProvider { get; set; }
		public string ProductKey { get; set; }
		public string ProductSuiteName { get; set; }
	}

	/// <summary>A JSON value: a bool or a list of objects (dictionaries).</summary>
	public sealed class JsonValue
	{
		readonly object _value;

		JsonValue(object value) { _value = value; }

		public static implicit operator JsonValue(bool value) => new JsonValue(value);

		public static implicit operator JsonValue(List<object> value) => new JsonValue(value);

		public bool IsList() => _value is List<object>;

		public int Count => (_value as List<object>)?.Count ?? 0;

		public object this[int index] => ((List<object>)_value)[index];
	}
}
