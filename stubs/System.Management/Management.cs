// Stand-in for the framework's System.Management (WMI): WMI is a Windows service and Mono's
// System.Management throws NotImplementedException. Only the members CYSANIX.ComputerProperties
// calls are here. The four WMI classes it queries are answered from this machine's /proc and /sys;
// a value the machine lacks is null.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    public class PropertyDataCollection : IEnumerable<PropertyData>
    {
        readonly List<PropertyData> items;

        internal PropertyDataCollection(List<PropertyData> items)
        {
            this.items = items;
        }

        public IEnumerator<PropertyData> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ManagementBaseObject
    {
        internal ManagementBaseObject(List<PropertyData> properties)
        {
            Properties = new PropertyDataCollection(properties);
        }

        public PropertyDataCollection Properties { get; }

        /// <summary>
        /// A property name the object lacks makes First throw InvalidOperationException here,
        /// whereas System.Management throws ManagementException.
        /// </summary>
        public object this[string propertyName] => Properties.First(p => p.Name == propertyName).Value;
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(List<PropertyData> properties) : base(properties)
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>, IDisposable
    {
        readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(IEnumerable<List<PropertyData>> objects)
        {
            items = objects.Select(o => (ManagementBaseObject)new ManagementObject(o)).ToList();
        }

        public IEnumerator<ManagementBaseObject> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        readonly string className;

        public ManagementObjectSearcher(string queryString) : this(@"root\cimv2", queryString)
        {
        }

        public ManagementObjectSearcher(string scope, string queryString)
        {
            // Only a bare "SELECT * FROM class" is accepted, and the scope argument is ignored;
            // System.Management takes any WQL query, including WHERE clauses and property lists,
            // within the given namespace.
            var match = Regex.Match(queryString, @"^\s*select\s+\*\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!match.Success)
                throw new ArgumentException("Only 'SELECT * FROM <class>' is supported: " + queryString);
            className = match.Groups[1].Value.ToLowerInvariant();
        }

        /// <summary>
        /// Reads the machine again on every call.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            // The answers come from /proc and /sys, and a class other than these four throws
            // NotSupportedException; System.Management queries WMI for any class.
            switch (className)
            {
                case "win32_processor":
                    return new ManagementObjectCollection(LinuxMachine.Processors());
                case "win32_diskdrive":
                    return new ManagementObjectCollection(LinuxMachine.Disks());
                case "win32_baseboard":
                    return new ManagementObjectCollection(new[] { LinuxMachine.BaseBoard() });
                case "win32_motherboarddevice":
                    return new ManagementObjectCollection(new[] { LinuxMachine.MotherboardDevice() });
                default:
                    throw new NotSupportedException("WMI class not answered here: " + className);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The facts behind the WMI classes. Properties that a machine may lack come last in each
    /// object, as CYSANIX.ComputerProperties stops reading an object at its first null string.
    /// </summary>
    static class LinuxMachine
    {
        const string CpuRoot = "/sys/devices/system/cpu/";
        const string DmiRoot = "/sys/class/dmi/id/";

        // Bits 0-31 of CPUID leaf 1 EDX, by the names Linux gives them in /proc/cpuinfo.
        static readonly string[] EdxFlags =
        {
            "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", null, "sep", "mtrr", "pge", "mca", "cmov",
            "pat", "pse36", "pn", "clflush", null, "dts", "acpi", "mmx", "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe"
        };

        public static IEnumerable<List<PropertyData>> Processors()
        {
            var blocks = CpuInfoBlocks();
            var packages = blocks.GroupBy(b =>
                    Read(CpuRoot + "cpu" + b["processor"] + "/topology/physical_package_id") ?? Field(b, "physical id") ?? "0")
                .OrderBy(g => ToInt(g.Key) ?? 0);
            foreach (var package in packages)
            {
                var first = package.First();
                var cpu = CpuRoot + "cpu" + first["processor"];
                var cores = package.Select(b =>
                    Read(CpuRoot + "cpu" + b["processor"] + "/topology/core_id") ?? Field(b, "core id") ?? b["processor"]).Distinct().Count();
                var maxKhz = ToInt(Read(cpu + "/cpufreq/cpuinfo_max_freq"));
                var mhz = maxKhz / 1000 ?? ToInt(Field(first, "cpu MHz"));
                var family = ToInt(Field(first, "cpu family"));
                var model = ToInt(Field(first, "model"));
                var stepping = ToInt(Field(first, "stepping"));
                string revision, id;
                if (family != null && model != null && stepping != null)
                {
                    // x86: Revision is model and stepping, ProcessorId is CPUID leaf 1 EDX then EAX.
                    revision = (model.Value << 8 | stepping.Value).ToString(CultureInfo.InvariantCulture);
                    var flags = (Field(first, "flags") ?? "").Split(' ');
                    var edx = 0u;
                    for (var bit = 0; bit < 32; bit++)
                        if (EdxFlags[bit] != null && flags.Contains(EdxFlags[bit]))
                            edx |= 1u << bit;
                    var baseFamily = Math.Min(family.Value, 15);
                    var eax = stepping.Value | (model.Value & 0xF) << 4 | baseFamily << 8 | (model.Value >> 4 & 0xF) << 16 | (family.Value - baseFamily) << 20;
                    id = edx.ToString("X8") + eax.ToString("X8");
                }
                else
                {
                    // Arm: the revision line of /proc/cpuinfo and the MIDR register.
                    revision = Field(first, "CPU revision");
                    id = Read(cpu + "/regs/identification/midr_el1")?.Replace("0x", "").ToUpperInvariant();
                }
                // MaxClockSpeed, NumberOfCores and NumberOfLogicalProcessors are boxed int here,
                // and MaxClockSpeed may be null, where WMI gives UInt32 values.
                yield return new List<PropertyData>
                {
                    new PropertyData("MaxClockSpeed", mhz),
                    new PropertyData("NumberOfCores", cores),
                    new PropertyData("NumberOfLogicalProcessors", package.Count()),
                    new PropertyData("Revision", revision),
                    new PropertyData("ProcessorId", id),
                    new PropertyData("Name", Field(first, "model name"))
                };
            }
        }

        public static IEnumerable<List<PropertyData>> Disks()
        {
            foreach (var dir in Directory.GetDirectories("/sys/block").OrderBy(d => d, StringComparer.Ordinal))
            {
                var name = Path.GetFileName(dir);
                // Physical drives only: loop, ram, zram and device-mapper devices have no backing
                // device, and optical drives (sr) are not disk drives in WMI.
                if (!Directory.Exists(dir + "/device") || name.StartsWith("sr", StringComparison.Ordinal))
                    continue;
                var bus = ReadLink(dir + "/device/subsystem");
                var type = (ReadLink(dir) ?? "").Contains("/usb") ? "USB" : bus?.Substring(bus.LastIndexOf('/') + 1).ToUpperInvariant();
                // DeviceID is a /dev path here, where Win32_DiskDrive gives names of the form
                // \\.\PHYSICALDRIVE0.
                yield return new List<PropertyData>
                {
                    new PropertyData("DeviceID", "/dev/" + name),
                    new PropertyData("Name", "/dev/" + name),
                    new PropertyData("InterfaceType", type),
                    new PropertyData("SerialNumber", Read(dir + "/device/serial") ?? Read(dir + "/serial") ?? VpdSerial(dir + "/device/vpd_pg80")),
                    new PropertyData("Model", Read(dir + "/device/model"))
                };
            }
        }

        public static List<PropertyData> BaseBoard()
        {
            // DMI's board record has no model field, so Model is always null.
            return new List<PropertyData>
            {
                new PropertyData("Manufacturer", Read(DmiRoot + "board_vendor")),
                new PropertyData("Product", Read(DmiRoot + "board_name")),
                new PropertyData("SerialNumber", Read(DmiRoot + "board_serial")),
                new PropertyData("Model", null)
            };
        }

        public static List<PropertyData> MotherboardDevice()
        {
            return new List<PropertyData> { new PropertyData("RevisionNumber", Read(DmiRoot + "board_version")) };
        }

        /// <summary>
        /// One dictionary per "processor" block of /proc/cpuinfo.
        /// </summary>
        static List<Dictionary<string, string>> CpuInfoBlocks()
        {
            var blocks = new List<Dictionary<string, string>>();
            Dictionary<string, string> block = null;
            foreach (var line in File.ReadAllLines("/proc/cpuinfo"))
            {
                var colon = line.IndexOf(':');
                if (colon < 0)
                    continue;
                var key = line.Substring(0, colon).Trim();
                var value = line.Substring(colon + 1).Trim();
                if (key == "processor" && ToInt(value) != null)
                    blocks.Add(block = new Dictionary<string, string>());
                if (block != null)
                    block[key] = value;
            }
            return blocks;
        }

        static string Field(Dictionary<string, string> block, string key)
        {
            return block.TryGetValue(key, out var value) && value.Length > 0 ? value : null;
        }

        static int? ToInt(string text)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? (int?)Math.Round(value) : null;
        }

        static string Read(string path)
        {
            try
            {
                var text = File.ReadAllText(path).Trim('\0', ' ', '\t', '\n', '\r');
                return text.Length > 0 ? text : null;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return null;
            }
        }

        /// <summary>
        /// The unit serial number page of a SCSI device: a four-byte header, the length in byte 3.
        /// </summary>
        static string VpdSerial(string path)
        {
            try
            {
                var page = File.ReadAllBytes(path);
                var text = page.Length > 4 ? Encoding.ASCII.GetString(page, 4, Math.Min(page[3], page.Length - 4)).Trim() : "";
                return text.Length > 0 ? text : null;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return null;
            }
        }

        [DllImport("libc", SetLastError = true)]
        static extern IntPtr readlink(string path, byte[] buffer, IntPtr size);

        static string ReadLink(string path)
        {
            var buffer = new byte[4096];
            var length = readlink(path, buffer, (IntPtr)buffer.Length).ToInt64();
            return length > 0 ? Encoding.UTF8.GetString(buffer, 0, (int)length) : null;
        }
    }
}
