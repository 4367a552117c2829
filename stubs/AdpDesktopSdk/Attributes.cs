// Stand-in for the analytics SDK's telemetry annotations (Adp.Logging.Attributes, AdpLogging.Startup),
// which can't be had here: markers only.
using System;

namespace Adp.Logging.Attributes
{
	public enum EssentialStatus { Essential, NonEssential }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class TelemetryDataClassCategoryAttribute : Attribute
	{
		public TelemetryDataClassCategoryAttribute(string category, string description) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TelemetryEssentialAttribute : Attribute
	{
		public TelemetryEssentialAttribute(EssentialStatus status) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TelemetryEventClassAttribute : Attribute
	{
		public TelemetryEventClassAttribute(string eventClass) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TelemetryIndependentAttribute : Attribute
	{
		public TelemetryIndependentAttribute(string reason) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TelemetryInstrumentationLevelAttribute : Attribute
	{
		public TelemetryInstrumentationLevelAttribute(string level) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TelemetryPurposeAttribute : Attribute
	{
		public TelemetryPurposeAttribute(string purpose) { }
	}
}

namespace AdpLogging.Startup
{
	public static class Constants
	{
		public const string AdpTelemetryInstrumentationLevel = "Standard";
	}
}
