namespace CYSANIX.ComputerProperties.Hardware
{
    /// <summary>
    /// Fields left unset by WMI stay as empty strings.
    /// </summary>
    public class HardDiskProperty
    {
        /// <summary>
        /// Disk serial
        /// </summary>
        public string SerialNumber { get; internal set; } = string.Empty;
        /// <summary>
        /// Disk model
        /// </summary>
        public string Model { get; internal set; } = string.Empty;
        /// <summary>
        /// Disk interface
        /// </summary>
        public string InterfaceType { get; internal set; } = string.Empty;
        /// <summary>
        /// Device ID
        /// </summary>
        public string DeviceID { get; internal set; } = string.Empty;
    }
}
