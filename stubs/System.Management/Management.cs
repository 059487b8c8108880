// Stand-in for WMI (System.Management), which these Linux machines lack: it answers only the class
// Win32_NetworkAdapterConfiguration, from this machine's own network interfaces.
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            // Only IPEnabled and MacAddress exist; another name throws KeyNotFoundException, where
            // WMI has many more properties and throws ManagementException.
            get { return properties[propertyName]; }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects = new List<ManagementObject>();

        internal ManagementObjectCollection(string className)
        {
            if (!string.Equals(className, "Win32_NetworkAdapterConfiguration", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid class: " + className);
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Windows lists no loopback adapter in this class.
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                byte[] mac = adapter.GetPhysicalAddress().GetAddressBytes();
                objects.Add(new ManagementObject(new Dictionary<string, object>
                {
                    { "IPEnabled", adapter.OperationalStatus == OperationalStatus.Up && adapter.GetIPProperties().UnicastAddresses.Count > 0 },
                    { "MacAddress", mac.Length == 6 ? BitConverter.ToString(mac).Replace('-', ':') : null }
                }));
            }
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            string[] words = queryString.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => string.Equals(w, "FROM", StringComparison.OrdinalIgnoreCase));
            // Only the word after FROM counts, so a WHERE clause is ignored, unlike WMI, which
            // filters by it.
            return new ManagementObjectCollection(from >= 0 && from + 1 < words.Length ? words[from + 1] : queryString);
        }
    }

    public class ManagementClass
    {
        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(path);
        }
    }
}
