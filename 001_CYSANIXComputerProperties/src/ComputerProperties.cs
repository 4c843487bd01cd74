/*
 * Builds a machine identifier string from processor and baseboard data read through the Hardware
 * classes, and caches it in a static field so the WMI queries and hashing run once per process.
 * Each source string is MD5-hashed and folded in half by XOR. The CPU bytes and the motherboard
 * bytes are then each folded once more, printed as hex, and followed by a decimal CRC-16 of the
 * bytes before that last fold. HelperUtility holds the hashing, folding, hex and checksum helpers
 * that this chain uses.
 */
using System;
using System.Linq;
using System.Text;
using System.Management;
using System.Security.Cryptography;

namespace CYSANIX.ComputerProperties
{
    public class ComputerProperties
    {
        static string computerid = string.Empty;

        public static string GetComputerID()
        {
            // An empty or whitespace value counts as not yet computed, so the first call fills the
            // cache and later calls return it unchanged.
            if (string.IsNullOrWhiteSpace(computerid))
            {
                var cpuBytes = new byte[0];

                // Each processor adds 8 bytes, because its 16-byte MD5 is halved. Two processors
                // give 16 bytes, which are later folded to 8 bytes or 16 hex digits. With no
                // processors, the CPU part is empty text and its checksum is 0.
                foreach (var cpuProperty in Hardware.CPU.GetProperty())
                {
                    var property = HelperUtility.ByteHash(cpuProperty.Name + cpuProperty.ProcessorID);
                    cpuBytes = cpuBytes.Concat(HelperUtility.CalculatingBytes(property)).ToArray();
                }

                var motherboardBytes = HelperUtility.CalculatingBytes(
                    HelperUtility.ByteHash(
                        Hardware.Motherboard.GetSerial() +
                        Hardware.Motherboard.GetManufacturer() +
                        Hardware.Motherboard.GetProduct()));

                // The checksums cover the bytes before the final fold, so they take in more input
                // than the hex part they follow. ToString prints them in decimal without padding,
                // from 0 to 65535.
                var cpuCrcCheck = HelperUtility.Crc16.ComputeChecksum(cpuBytes);
                var motherboardCrcCheck = HelperUtility.Crc16.ComputeChecksum(motherboardBytes);

                // With one processor the result is 8 hex digits, a checksum, 8 more hex digits and
                // a second checksum, all joined by hyphens.
                computerid =
                    HelperUtility.BytesToHex(HelperUtility.CalculatingBytes(cpuBytes)) +
                    "-" +
                    cpuCrcCheck.ToString() +
                    "-" +
                    HelperUtility.BytesToHex(HelperUtility.CalculatingBytes(motherboardBytes)) +
                    "-" +
                    motherboardCrcCheck.ToString();
            }
            return computerid;
        }
    }

    struct HelperUtility
    {
        public static byte[] ByteHash(string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                var array = Encoding.Default.GetBytes(value);
                return md5.ComputeHash(array);
            }
        }

        public static string BytesToHex(byte[] value)
        {
            return BitConverter.ToString(value).Replace("-", "");
        }

        /// <summary>
        /// Halves the array: an odd length is first padded with a zero byte, then each byte of the
        /// first half is XORed with the byte at the same position in the second half.
        /// </summary>
        public static byte[] CalculatingBytes(byte[] value)
        {
            // Example: {1,2,3} is padded to {1,2,3,0} and yields {1^3, 2^0} = {2,2}. An empty
            // array yields an empty array.
            if (value.Count() % 2 != 0)
            {
                value = value.Concat(new byte[1]).ToArray();
            }

            var result = new byte[value.Count() / 2];

            for (int i = 0; i < result.Count(); i++)
            {
                result[i] = (byte)(value[i] ^ value[result.Count() + i]);
            }
            return result;
        }

        public static class Crc16
        {
            /// <summary>
            /// This is used by a right-shifting table CRC. Whenever the low bit is set during a
            /// shift step, this polynomial is XORed in.
            /// </summary>
            const ushort polynomial = 0xA001;
            static readonly ushort[] table = new ushort[256];
            public static ushort ComputeChecksum(byte[] bytes)
            {
                // Starts at 0 and applies no final XOR, so an empty array gives 0. Each input
                // byte, XORed with the low byte of the running value, selects the table entry to
                // apply.
                ushort crc = 0;
                for (int i = 0; i < bytes.Length; ++i)
                {
                    byte index = (byte)(crc ^ bytes[i]);
                    crc = (ushort)((crc >> 8) ^ table[index]);
                }
                return crc;
            }
            /// <summary>
            /// Runs before the first use of ComputeChecksum. It fills each of the 256 entries with
            /// the remainder left by that byte value after 8 shift steps.
            /// </summary>
            static Crc16()
            {
                ushort value;
                ushort temp;
                for (ushort i = 0; i < table.Length; ++i)
                {
                    value = 0;
                    temp = i;
                    for (byte j = 0; j < 8; ++j)
                    {
                        if (((value ^ temp) & 0x0001) != 0)
                        {
                            value = (ushort)((value >> 1) ^ polynomial);
                        }
                        else
                        {
                            value >>= 1;
                        }
                        temp >>= 1;
                    }
                    table[i] = value;
                }
            }
        }
    }
}
