/*
 * Reads processor details from the WMI Win32_Processor class into CpuProperty objects and caches
 * them in a static array. GetProperty runs Init whenever that array is empty, so a machine that
 * reports no processors is queried again on every call. Init walks each result's property
 * collection and copies six known names into one CpuProperty per processor. CpuProperty has an
 * internal constructor and internal setters, so its instances are created only within this
 * assembly.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace CYSANIX.ComputerProperties.Hardware
{
    public static class CPU
    {
        /// <summary>
        /// Init replaces this array as a whole, and GetProperty hands callers this same array
        /// rather than a copy.
        /// </summary>
        static CpuProperty[] CpuList = new CpuProperty[0];

        /// <summary>
        /// CPU init
        /// </summary>
        static void Init()
        {
            var list = new List<CpuProperty>();
            // A failure of the query itself is not caught in Init, so it reaches the caller of
            // GetProperty and the cache stays empty.
            using (var mos = new ManagementObjectSearcher("select * from Win32_Processor"))
            {
                foreach (var mo in mos.Get())
                {
                    var property = new CpuProperty();
                    // The empty catch still keeps the entry. Fields copied before an exception
                    // stay, and the fields after it keep their defaults.
                    try
                    {
                        foreach (var prop in mo.Properties)
                        {
                            // i starts at -1, but TryParse overwrites it. The numeric fields
                            // change only when parsing succeeds, so a missing or non-numeric value
                            // leaves the default of -1.
                            var i = -1;
                            if (prop.Name.Equals("MaxClockSpeed"))
                            {
                                if (Int32.TryParse(prop.Value?.ToString(), out i))
                                {
                                    property.MaxClockSpeed = i;
                                }
                            }

                            if (prop.Name.Equals("NumberOfCores"))
                            {
                                if (Int32.TryParse(prop.Value?.ToString(), out i))
                                {
                                    property.Cores = i;
                                }
                            }

                            if (prop.Name.Equals("NumberOfLogicalProcessors"))
                            {
                                if (Int32.TryParse(prop.Value?.ToString(), out i))
                                {
                                    property.Threads = i;
                                }
                            }

                            // Unlike the numeric branches, a null Value here throws. The catch
                            // below then ends this processor's property loop early.
                            if (prop.Name.Equals("Name"))
                            {
                                property.Name = prop.Value.ToString();
                            }

                            if (prop.Name.Equals("Revision"))
                            {
                                property.Revision = prop.Value.ToString();
                            }

                            if (prop.Name.Equals("ProcessorId"))
                            {
                                property.ProcessorID = prop.Value.ToString();
                            }
                        }
                    }
                    catch
                    {
                    }
                    list.Add(property);
                }
            }

            CpuList = list.ToArray();
        }

        /// <summary>
        /// Get info for all CPUs
        /// </summary>
        /// <returns></returns>
        public static CpuProperty[] GetProperty()
        {
            if (CpuList.Length == 0)
            {
                Init();
            }
            return CpuList;
        }
    }

    /// <summary>
    /// Result holder filled by CPU.Init. A -1 means the value was absent or not numeric, and an
    /// empty string means the property was not read.
    /// </summary>
    public class CpuProperty
    {
        /// <summary>
        /// CPU name
        /// </summary>
        public string Name { get; internal set; } = string.Empty;

        /// <summary>
        /// Core step number
        /// </summary>
        public string Revision { get; internal set; } = string.Empty;

        /// <summary>
        /// CPU ID
        /// </summary>
        public string ProcessorID { get; internal set; } = string.Empty;

        /// <summary>
        /// Maximum CPU frequency
        /// </summary>
        public int MaxClockSpeed { get; internal set; } = -1;

        /// <summary>
        /// Number of processor cores
        /// </summary>
        public int Cores { get; internal set; } = -1;

        /// <summary>
        /// Number of logic processor (Based on number processor)
        /// </summary>
        public int Threads { get; internal set; } = -1;

        internal CpuProperty()
        {
        }
    }
}
