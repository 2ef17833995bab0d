// Stand-in for WMI (System.Management), which Mono does not implement. It holds only what
// SystemInfo calls and answers from this machine, as WMI does on Windows: Win32_OperatingSystem
// (Caption), Win32_Processor (AddressWidth) and Win32_LogicalDisk (FreeSpace; drive C: is "/").
namespace System.Management
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// A WQL query; the class asked for is the word after "from".
    /// </summary>
    public class ObjectQuery
    {
        internal string ClassName;

        public ObjectQuery(string query)
        {
            string[] words = query.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("from", StringComparison.OrdinalIgnoreCase));
            ClassName = words[from + 1];
        }

        protected ObjectQuery() { }
    }

    /// <summary>
    /// A query for every instance of one class.
    /// </summary>
    public class SelectQuery : ObjectQuery
    {
        public SelectQuery(string className)
        {
            ClassName = className;
        }
    }

    /// <summary>
    /// Connection settings; this machine needs none.
    /// </summary>
    public class ConnectionOptions
    {
    }

    /// <summary>
    /// The machine asked; always this one.
    /// </summary>
    public class ManagementScope
    {
        public ManagementScope(string path, ConnectionOptions options) { }
    }

    /// <summary>
    /// Runs a query against this machine.
    /// </summary>
    public class ManagementObjectSearcher : ComponentModel.Component
    {
        private readonly ObjectQuery query;

        public ManagementObjectSearcher(ObjectQuery query)
        {
            this.query = query;
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query) : this(query) { }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(ManagementObject.Instances(query.ClassName).Select(p => new ManagementObject(p)));
        }
    }

    /// <summary>
    /// The instances that a query found.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(IEnumerable<ManagementObject> objects)
        {
            this.objects = objects.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
            objects.Clear();
        }
    }

    /// <summary>
    /// One instance of a class, found by a query or by a path such as "win32_logicaldisk.deviceid='C:'".
    /// </summary>
    public class ManagementObject : ComponentModel.Component
    {
        private readonly string path;
        private IDictionary<string, object> properties;

        public ManagementObject(string path)
        {
            this.path = path;
        }

        internal ManagementObject(IDictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string name]
        {
            get { return GetPropertyValue(name); }
        }

        /// <summary>
        /// Finds the instance that the path names; throws when there is none.
        /// </summary>
        public void Get()
        {
            int dot = path.IndexOf('.');
            string[] key = path.Substring(dot + 1).Split('=');
            properties = Instances(path.Substring(0, dot)).FirstOrDefault(p => p.ContainsKey(key[0])
                && string.Equals(p[key[0]].ToString(), key[1].Trim('\'', '"'), StringComparison.OrdinalIgnoreCase));
            if (properties == null)
            {
                throw new InvalidOperationException("Not found");
            }
        }

        public object GetPropertyValue(string name)
        {
            return properties[name];
        }

        /// <summary>
        /// The instances of a class on this machine, as property tables whose names ignore case.
        /// </summary>
        internal static IEnumerable<IDictionary<string, object>> Instances(string className)
        {
            var instance = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            switch (className.ToLowerInvariant())
            {
                case "win32_operatingsystem":
                    string pretty = File.ReadAllLines("/etc/os-release").First(l => l.StartsWith("PRETTY_NAME="));
                    instance["Caption"] = pretty.Substring("PRETTY_NAME=".Length).Trim('"');
                    break;
                case "win32_processor":
                    instance["AddressWidth"] = (ushort)(Environment.Is64BitOperatingSystem ? 64 : 32);
                    break;
                case "win32_logicaldisk":
                    instance["DeviceID"] = "C:";
                    instance["FreeSpace"] = (ulong)new DriveInfo("/").AvailableFreeSpace;
                    break;
                default:
                    yield break;
            }
            yield return instance;
        }
    }
}
