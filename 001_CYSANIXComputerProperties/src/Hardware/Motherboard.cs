/*
 * Reads motherboard fields through two WMI searchers that are created once and shared by every
 * getter. Win32_BaseBoard supplies the manufacturer, model, product and serial, and
 * Win32_MotherboardDevice supplies the revision number. Each getter caches its value in a static
 * string, uses null to mean not yet read, and re-runs its query only while that string is null. A
 * query failure caches an empty string, which is then never retried.
 */
using System;
using System.Management;

namespace CYSANIX.ComputerProperties.Hardware
{
    public static class Motherboard
    {
        /// <summary>
        /// Get() runs the query anew each time it is called, so each of the four baseboard getters
        /// pays for its own query on first use.
        /// </summary>
        static readonly ManagementObjectSearcher baseboardSearcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_BaseBoard");
        static readonly ManagementObjectSearcher motherboardSearcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_MotherboardDevice");

        static string Manufacturer = null;
        static string Model = null;
        static string Product = null;
        static string RevisionNumber = null;
        static string Serial = null;

        /// <summary>
        /// Get motherboard manufacturer
        /// </summary>
        /// <returns></returns>
        public static string GetManufacturer()
        {
            // If the query returns no rows or the property is null, the value stays null and the
            // next call queries again. The concatenation in GetComputerID treats null as empty
            // text. With several rows, the last row's value is kept.
            if (Manufacturer == null)
            {
                try
                {
                    foreach (var o in baseboardSearcher.Get())
                    {
                        Manufacturer = o["Manufacturer"]?.ToString();
                    }
                }
                catch (Exception)
                {
                    Manufacturer = string.Empty;
                }
            }
            return Manufacturer;
        }

        /// <summary>
        /// Get motherboard model
        /// </summary>
        /// <returns></returns>
        public static string GetModel()
        {
            // Follows the same caching and failure rules as GetManufacturer.
            if (Model == null)
            {
                try
                {
                    foreach (var o in baseboardSearcher.Get())
                    {
                        Model = o["Model"]?.ToString();
                    }
                }
                catch (Exception)
                {
                    Model = string.Empty;
                }
            }
            return Model;
        }

        /// <summary>
        /// Get motherboard product
        /// </summary>
        /// <returns></returns>
        public static string GetProduct()
        {
            // Same pattern; the Product value feeds the motherboard part of GetComputerID.
            if (Product == null)
            {
                try
                {
                    foreach (var o in baseboardSearcher.Get())
                    {
                        Product = o["Product"]?.ToString();
                    }
                }
                catch (Exception)
                {
                    Product = string.Empty;
                }
            }
            return Product;
        }

        /// <summary>
        /// Get motherboard revision number
        /// </summary>
        /// <returns></returns>
        public static string GetRevisionNumber()
        {
            // This is the only getter that uses the Win32_MotherboardDevice searcher.
            if (RevisionNumber == null)
            {
                try
                {
                    foreach (var o in motherboardSearcher.Get())
                    {
                        RevisionNumber = o["RevisionNumber"]?.ToString();
                    }
                }
                catch (Exception)
                {
                    RevisionNumber = string.Empty;
                }
            }
            return RevisionNumber;
        }

        /// <summary>
        /// Get motherboard serial number
        /// </summary>
        /// <returns></returns>
        public static string GetSerial()
        {
            // Same pattern; the serial is the first of the three strings hashed for the
            // motherboard part of the identifier.
            if (Serial == null)
            {
                try
                {
                    foreach (var o in baseboardSearcher.Get())
                    {
                        Serial = o["SerialNumber"]?.ToString();
                    }
                }
                catch (Exception)
                {
                    Serial = string.Empty;
                }
            }
            return Serial;
        }
    }
}
