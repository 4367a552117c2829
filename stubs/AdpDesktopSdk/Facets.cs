// Stand-in for the desktop analytics SDK's event facets (Autodesk.ADPDesktopSDK.Facets), which
// can't be had here: plain data holders, only the members the program sets.
using System;
using System.Collections.Generic;

namespace Autodesk.ADPDesktopSDK.Facets
{
	public class Facet
	{
	}

	/// <summary>An event or waypoint with the facets added to it, one of each type.</summary>
	public sealed class Core : Facet
	{
		public enum TypeEnum { Event, Waypoint }

		public enum ScopeEnum { Instance, All }

		readonly Dictionary<Type, Facet> _facets = new Dictionary<Type, Facet>();

		public Core(object parent)
		{
		}

		public TypeEnum Type { get; set; }

		public ScopeEnum Scope { get; set; }

		public IReadOnlyDictionary<Type, Facet> Facets => _facets;

		public T Facet<T>() where T : Facet, new()
		{
			if (!_facets.TryGetValue(typeof(T), out var facet))
			{
				facet = new T();
				_facets.Add(typeof(T), facet);
			}
			return (T)facet;
		}
	}

	public sealed class Component : Facet
	{
		public string ComponentType { get; set; }
		public string ComponentName { get; set; }
		public Dictionary<string, string> ComponentAttributes { get; } = new Dictionary<string, string>();

		public void SetComponentAttribute(string key, string value) => ComponentAttributes[key] = value;
	}

	public sealed class Content : Facet
	{
		public object ContentId { get; set; }
		public object ContentName { get; set; }
		public object ContentType { get; set; }
		public object ContentSize { get; set; }
		public object ContentCreateTime { get; set; }
	}

	public sealed class Operation : Facet
	{
		public enum OperationStatusEnum { Unknown, Success, Failure }

		public object OperationId { get; set; }
		public object OperationType { get; set; }
		public object OperationStage { get; set; }
		public OperationStatusEnum OperationStatus { get; set; }
	}

	public sealed class Entitlement : Facet
	{
		public sealed class EntitlementFeature
		{
			public string Name { get; set; }
		}

		public string EntitlementUsage { get; set; }
		public string EntitlementLicenseId { get; set; }
		public List<EntitlementFeature> EntitlementFeatures { get; set; }
	}
}
