// Stand-in for Windows Management Instrumentation (System.Management), which Mono does not implement
// (ManagementObjectSearcher.Get throws). Only the members and the two queries the client makes are here:
// Win32_NetworkAdapterConfiguration answers this machine's network interfaces (IPEnabled, MacAddress),
// read through System.Net.NetworkInformation; any other class (e.g. SecurityCenter2's AntiVirusProduct:
// no antivirus product is registered here) has no instances.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString ?? "";
        }

        public ManagementObjectSearcher(string scope, string queryString) : this(queryString)
        {
        }

        public ManagementObjectCollection Get()
        {
            var objects = new List<ManagementObject>();
            if (query.IndexOf("Win32_NetworkAdapterConfiguration", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
                    var mo = new ManagementObject();
                    mo.Properties["Description"] = nic.Description;
                    mo.Properties["IPEnabled"] = nic.OperationalStatus == OperationalStatus.Up
                        && nic.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
                    mo.Properties["MacAddress"] = mac.Length == 0 ? null : string.Join(":", mac.Select(b => b.ToString("X2")));
                    objects.Add(mo);
                }
            }
            return new ManagementObjectCollection(objects);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public int Count { get { return objects.Count; } }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get
            {
                object value;
                // A property name that is not set gives null in this stub, unlike
                // System.Management, where the indexer throws a ManagementException.
                return Properties.TryGetValue(propertyName, out value) ? value : null;
            }
        }
    }
}
