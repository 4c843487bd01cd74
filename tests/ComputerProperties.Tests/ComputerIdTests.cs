/*
 * Checks GetComputerID against a value rebuilt here from the same hardware facts. For each CPU,
 * the MD5 of its name and processor ID is folded in half, and the CPUs are joined. The board's
 * serial, manufacturer and product are hashed and folded the same way. Each side is then shown as
 * its bytes folded once more in hex, followed by the CRC-16 of the unfolded bytes in decimal, and
 * a second call must give the same ID.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using CYSANIX.ComputerProperties.Hardware;
using Xunit;

namespace ComputerProperties.Tests
{
    public class ComputerIdTests
    {
        // The folding and CRC-16 (reflected polynomial 0xA001, start 0) worked out here bit by bit.
        static byte[] Fold(byte[] value)
        {
            // An odd length gets a zero byte appended first, so {a, b, c} becomes {a, b, c, 0} and
            // folds to {a^c, b}; a 16-byte MD5 folds to 8 bytes.
            if (value.Length % 2 != 0)
                value = value.Concat(new byte[1]).ToArray();
            var half = value.Length / 2;
            return Enumerable.Range(0, half).Select(i => (byte)(value[i] ^ value[half + i])).ToArray();
        }

        static ushort Crc16(byte[] bytes)
        {
            ushort crc = 0;
            foreach (var b in bytes)
            {
                crc ^= b;
                for (var bit = 0; bit < 8; bit++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        static byte[] Md5(string text)
        {
            using (var md5 = MD5.Create())
                return md5.ComputeHash(Encoding.Default.GetBytes(text));
        }

        static string Hex(byte[] bytes) => BitConverter.ToString(bytes).Replace("-", "");

        [Fact]
        public void IdIsTheFoldedHashOfCpuAndBoardWithTheirChecksums()
        {
            var id = CYSANIX.ComputerProperties.ComputerProperties.GetComputerID();

            // The two checksums print as decimal numbers from 0 to 65535, so only the hash parts
            // are hex.
            Assert.Matches(new Regex("^[0-9A-F]+-[0-9]+-[0-9A-F]+-[0-9]+$"), id);
            var cpuBytes = CPU.GetProperty().SelectMany(c => Fold(Md5(c.Name + c.ProcessorID))).ToArray();
            var boardBytes = Fold(Md5(Motherboard.GetSerial() + Motherboard.GetManufacturer() + Motherboard.GetProduct()));
            Assert.Equal($"{Hex(Fold(cpuBytes))}-{Crc16(cpuBytes)}-{Hex(Fold(boardBytes))}-{Crc16(boardBytes)}", id);
            Assert.Equal(id, CYSANIX.ComputerProperties.ComputerProperties.GetComputerID());
        }
    }
}
