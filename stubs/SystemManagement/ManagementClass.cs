// Stand-in for WMI (System.Management), part of the Windows host, which Mono does not implement.
// Only the members the program calls: the instances of Win32_NetworkAdapterConfiguration, read
// from this machine's network interfaces.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace System.Management
{
	public class ManagementObject : IDisposable
	{
		readonly IDictionary<string, object> _properties;

		internal ManagementObject(IDictionary<string, object> properties)
		{
			_properties = properties;
		}

		public object this[string propertyName] => _properties[propertyName];

		public void Dispose()
		{
		}
	}

	public sealed class ManagementObjectCollection : IEnumerable<ManagementObject>, IDisposable
	{
		readonly IReadOnlyList<ManagementObject> _objects;

		internal ManagementObjectCollection(IReadOnlyList<ManagementObject> objects)
		{
			_objects = objects;
		}

		public int Count => _objects.Count;

		public IEnumerator<ManagementObject> GetEnumerator() => _objects.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public void Dispose()
		{
		}
	}

	public sealed class ManagementClass : IDisposable
	{
		const string NetworkAdapterConfiguration = "Win32_NetworkAdapterConfiguration";
		readonly string _path;

		public ManagementClass(string path)
		{
			_path = path ?? throw new ArgumentNullException(nameof(path));
		}

		/// <summary>
		/// One instance per network interface: MacAddress as "AA:BB:CC:DD:EE:FF" (null when the
		/// interface has none), IPEnabled when it is up and has an IP address.
		/// </summary>
		public ManagementObjectCollection GetInstances()
		{
			if (!string.Equals(_path, NetworkAdapterConfiguration, StringComparison.OrdinalIgnoreCase))
			{
				throw new ManagementException("Invalid class: " + _path);
			}

			return new ManagementObjectCollection(NetworkInterface.GetAllNetworkInterfaces()
				.Select(adapter =>
				{
					var mac = adapter.GetPhysicalAddress().GetAddressBytes();
					var ipEnabled = adapter.OperationalStatus == OperationalStatus.Up
						&& adapter.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork || a.Address.AddressFamily == AddressFamily.InterNetworkV6);
					return new ManagementObject(new Dictionary<string, object>
					{
						["Description"] = adapter.Description,
						["IPEnabled"] = ipEnabled,
						["MacAddress"] = mac.Length == 0 ? null : string.Join(":", mac.Select(b => b.ToString("X2"))),
					});
				})
				.ToList());
		}

		public void Dispose()
		{
		}
	}

	public sealed class ManagementException : Exception
	{
		public ManagementException(string message) : base(message)
		{
		}
	}
}
