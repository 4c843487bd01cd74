/*
 * Computes a 32-bit CRC over a payload given as hex text and returns the CRC as hex text. The
 * input is decoded to bytes and zero-padded to a multiple of four. The bytes are packed into
 * little-endian 32-bit words and fed one word at a time through Crc32Update, starting from
 * 0xFFFFFFFF with no final inversion.
 */
using System;
using System.Linq;
using Resources;

namespace Checksum
{
    internal class Crc32Codec
    {
        public static string ComputeCrc32Hex(object hex)
        {
            byte[] bytes = ConvertHexToBytes((string)hex);
            // This is a fixed 100-byte work buffer, so the decoded input, including padding, must
            // fit in 100 bytes.
            byte[] data = new byte[100];
            for (int i = 0; i < bytes.Length; i++)
            {
                data[i] = bytes[i];
            }
            int size = bytes.Length;
            uint crc = 0xFFFFFFFF;
            // For example, "0A0B0C" decodes to 3 bytes, gets one zero pad byte (size becomes 4),
            // and forms the single word 0x000C0B0A.
            if (size % 4 > 0)
            {
                for (int i = 0; i < 4 - size % 4; i++)
                {
                    data[size + i] = 0;
                }
                size += 4 - size % 4;
            }
            for (int i = 0; i < size / 4; i++)
            {
                crc = Crc32Update(crc, data[4 * i]
                    | ((uint)data[4 * i + 1] << 8)
                    | ((uint)data[4 * i + 2] << 16)
                    | ((uint)data[4 * i + 3] << 24));
            }
            byte[] result = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                // Bytes are taken low byte first, so a CRC of 0x12345678 gives the bytes 78, 56,
                // 34, 12.
                result[i] = (byte)(crc >> i * 8);
            }
            return FormatCrcHex(result);
        }

        #region Private Members
        private static uint Crc32Update(uint crc, uint data)
        {
            // The whole word is XORed in at once, then 32 most-significant-bit-first shifts apply
            // the polynomial 0x04C11DB7.
            uint res = crc ^ data;
            for (int i = 0; i < 32; i++)
            {
                if ((res & 0x80000000) != 0)
                {
                    res = (res << 1) ^ 0x04C11DB7;
                }
                else
                {
                    res <<= 1;
                }
            }
            return res;
        }

        private static byte[] ConvertHexToBytes(string hex)
        {
            // Two-digit pairs are read at even offsets, so the input must have an even length.
            return Enumerable.Range(0, hex.Length)
                     .Where(x => x % 2 == 0)
                     .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                     .ToArray();
        }

        private static string FormatCrcHex(byte[] bytes)
        {
            // Every occurrence of table string 6 is removed from the hyphenated BitConverter
            // output.
            return BitConverter.ToString(bytes).Replace(StringTable.GetString(6), "");
        }
        #endregion
    }
}
