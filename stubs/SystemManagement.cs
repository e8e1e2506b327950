// Stand-in for System.Management (WMI), which Mono does not implement: answers the two classes
// the signer asks for from this machine's own data: Win32_ComputerSystem (manufacturer, model)
// from the DMI data under /sys/class/dmi/id, Win32_Keyboard from the kernel's input devices.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    /// <summary>One WMI instance: its properties by (case-insensitive) name.</summary>
    public class ManagementObject
    {
        private readonly Dictionary<string, object> _properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            _properties = new Dictionary<string, object>(properties, StringComparer.OrdinalIgnoreCase);
        }

        public object this[string propertyName]
        {
            // A property that is not defined gives null in this stub, unlike System.Management,
            // which throws ManagementException.
            get { object value; return _properties.TryGetValue(propertyName, out value) ? value : null; }
        }

        /// <summary>The instances of a WMI class on this machine.</summary>
        internal static List<ManagementObject> InstancesOf(string className)
        {
            List<ManagementObject> instances = new List<ManagementObject>();
            if (className.Equals("Win32_ComputerSystem", StringComparison.OrdinalIgnoreCase))
            {
                instances.Add(new ManagementObject(new Dictionary<string, object>
                {
                    { "Manufacturer", ReadDmi("sys_vendor") },
                    { "Model", ReadDmi("product_name") },
                    { "Name", Environment.MachineName }
                }));
            }
            else if (className.Equals("Win32_Keyboard", StringComparison.OrdinalIgnoreCase) && File.Exists("/proc/bus/input/devices"))
            {
                // One block per input device; keyboards carry the "kbd" handler.
                foreach (string device in File.ReadAllText("/proc/bus/input/devices").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string handlers = device.Split('\n').FirstOrDefault(l => l.StartsWith("H: Handlers=")) ?? string.Empty;
                    if (handlers.Split(' ', '=').Contains("kbd"))
                    {
                        string name = device.Split('\n').FirstOrDefault(l => l.StartsWith("N: Name=")) ?? string.Empty;
                        instances.Add(new ManagementObject(new Dictionary<string, object> { { "Name", name.Replace("N: Name=", string.Empty).Trim('"') } }));
                    }
                }
            }
            return instances;
        }

        private static string ReadDmi(string name)
        {
            string path = "/sys/class/dmi/id/" + name;
            return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementObject>
    {
        private readonly List<ManagementObject> _items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            _items = items;
        }

        public int Count { get { return _items.Count; } }

        public IEnumerator<ManagementObject> GetEnumerator() { return _items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    /// <summary>Runs a "SELECT * FROM class" query.</summary>
    public class ManagementObjectSearcher
    {
        private readonly string _className;

        public ManagementObjectSearcher(string queryString)
        {
            string[] words = queryString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase));
            // Only the word after FROM is kept, so a WHERE clause filters nothing here, unlike
            // real WQL, and an unknown class yields an empty collection where WMI raises
            // ManagementException.
            _className = from >= 0 && from + 1 < words.Length ? words[from + 1] : string.Empty;
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(ManagementObject.InstancesOf(_className));
        }
    }

    /// <summary>A WMI class, for listing its instances.</summary>
    public class ManagementClass
    {
        private readonly string _className;

        public ManagementClass(string path)
        {
            // The whole path is taken as the class name, so a namespace-qualified path such as
            // root\cimv2:Win32_Keyboard finds no instances here, unlike ManagementClass.
            _className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(ManagementObject.InstancesOf(_className));
        }
    }
}
