// Stands in for WMI (System.Management), which Linux doesn't have: it answers Program.cs's
// queries from the files Linux keeps (etc/, proc/, sys/) under HOST_ROOT, or under / where unset.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObject
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string name]
        {
            get
            {
                object value;
                // An unknown property name gives null in this stub, unlike System.Management,
                // which throws a ManagementException.
                return properties.TryGetValue(name, out value) ? value : null;
            }
            set { properties[name] = value; }
        }
    }

    public class ManagementObjectSearcher
    {
        readonly string className;

        public ManagementObjectSearcher(string queryString)
        {
            string[] words = queryString.Split(' ');
            className = words[Array.FindIndex(words, word => word.Equals("FROM", StringComparison.OrdinalIgnoreCase)) + 1];
        }

        /// <summary>
        /// The scope argument is ignored here, unlike System.Management, which connects to that
        /// namespace.
        /// </summary>
        public ManagementObjectSearcher(string scope, string queryString) : this(queryString)
        {
        }

        /// <summary>
        /// Only the class name after FROM picks the result here; selected columns and any WHERE
        /// clause are ignored, and an unlisted class gives an empty list.
        /// </summary>
        public List<ManagementObject> Get()
        {
            var found = new List<ManagementObject>();
            if (className == "Win32_OperatingSystem")
            {
                var system = new ManagementObject();
                system["Caption"] = HostFiles.Value(HostFiles.Read("etc/os-release"), "PRETTY_NAME")?.Trim('"');
                system["BuildNumber"] = File.ReadAllText(HostFiles.Path("proc/sys/kernel/osrelease")).Trim();
                system["OSArchitecture"] = Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit";
                found.Add(system);
            }
            else if (className == "Win32_Processor")
            {
                var blocks = File.ReadAllText(HostFiles.Path("proc/cpuinfo")).Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries).Select(HostFiles.Pairs);
                foreach (var package in blocks.GroupBy(block => HostFiles.Value(block, "physical id")))
                {
                    var processor = new ManagementObject();
                    processor["Name"] = HostFiles.Value(package.First(), "model name");
                    found.Add(processor);
                }
            }
            else if (className == "Win32_VideoController")
            {
                string devices = HostFiles.Path("sys/bus/pci/devices");
                foreach (string device in Directory.Exists(devices) ? Directory.GetDirectories(devices) : new string[0])
                {
                    if (File.ReadAllText(Path.Combine(device, "class")).StartsWith("0x03"))
                    {
                        var video = new ManagementObject();
                        video["Caption"] = HostFiles.Value(HostFiles.Read(Path.Combine(device, "uevent")), "PCI_ID");
                        found.Add(video);
                    }
                }
            }
            else if (className == "Win32_PhysicalMemory")
            {
                var memory = new ManagementObject();
                memory["Capacity"] = long.Parse(HostFiles.Value(HostFiles.Read("proc/meminfo"), "MemTotal").Split(' ')[0]) * 1024;
                found.Add(memory);
            }
            return found;
        }
    }

    // Reads the "key: value" and "KEY=value" files of Linux under HOST_ROOT.
    static class HostFiles
    {
        public static string Path(string path)
        {
            return IO.Path.Combine(Environment.GetEnvironmentVariable("HOST_ROOT") ?? "/", path);
        }

        public static Dictionary<string, string> Read(string path)
        {
            return Pairs(File.ReadAllText(Path(path)));
        }

        public static Dictionary<string, string> Pairs(string text)
        {
            var pairs = new Dictionary<string, string>();
            foreach (string line in text.Split('\n'))
            {
                int split = line.IndexOfAny(new[] { ':', '=' });
                if (split > 0)
                {
                    pairs[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
            return pairs;
        }

        public static string Value(Dictionary<string, string> pairs, string key)
        {
            string value;
            return pairs.TryGetValue(key, out value) ? value : null;
        }
    }
}
