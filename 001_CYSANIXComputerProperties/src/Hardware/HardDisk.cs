/*
 * Reads drives from the WMI Win32_DiskDrive class into HardDiskProperty objects, copying DeviceID,
 * Model, InterfaceType and SerialNumber. The results are cached in a static array that is filled
 * on the first GetProperty call.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace CYSANIX.ComputerProperties.Hardware
{
    public class HardDisk
    {
        static HardDiskProperty[] DiskList = new HardDiskProperty[0];

        /// <summary>
        /// Hard disk Init
        /// </summary>
        static void Init()
        {
            var list = new List<HardDiskProperty>();
            using (var mos = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive"))
            {
                foreach (var mo in mos.Get())
                {
                    var property = new HardDiskProperty();
                    // Every field is read with Value.ToString(), so a null value throws. The empty
                    // catch then stops reading that drive, and the entry is still added with the
                    // fields set so far and empty strings for the rest.
                    try
                    {
                        foreach (var prop in mo.Properties)
                        {
                            if (prop.Name.Equals("DeviceID"))
                            {
                                property.DeviceID = prop.Value.ToString();
                            }

                            if (prop.Name.Equals("Model"))
                            {
                                property.Model = prop.Value.ToString();
                            }

                            if (prop.Name.Equals("InterfaceType"))
                            {
                                property.InterfaceType = prop.Value.ToString();
                            }

                            if (prop.Name.Equals("SerialNumber"))
                            {
                                property.SerialNumber = prop.Value.ToString();
                            }
                        }
                    }
                    catch
                    {
                    }
                    list.Add(property);
                }
            }

            DiskList = list.ToArray();
        }

        /// <summary>
        /// Get disk properity
        /// </summary>
        /// <returns></returns>
        public static HardDiskProperty[] GetProperty()
        {
            // An empty cache triggers Init again, so a machine that reports no drives repeats the
            // query on every call.
            if (DiskList.Length == 0)
            {
                Init();
            }
            return DiskList;
        }
    }
}
