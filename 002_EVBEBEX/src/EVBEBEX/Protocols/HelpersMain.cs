/*
 * Static helpers for text-encoded numbers: they strip or pad leading zeros, convert between hex,
 * decimal and bytes, and rewrite a two-character code prefix. The methods share no state and may
 * be called in any order; some return a fallback on bad input, while others let exceptions
 * through.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EVBEBEX.Protocols
{
    public static class HelpersMain
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NullDelete(string value)
        {
            var parse = value.TrimStart('0');
            // Trimming an all-zero string such as "000" leaves an empty string, so "0" is returned
            // instead; "0042" gives "42".
            return string.IsNullOrWhiteSpace(parse) ? "0" : parse;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NullAdd(string value, int len)
        {
            var parse = value.PadLeft(len, '0');
            // PadLeft never shortens, so over-long input is cut to its leftmost len characters:
            // "7" with len 3 gives "007", "12345" gives "123".
            return parse.Length > len ? parse.Substring(0, len) : parse;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tuple<bool, string> NumIsHex(string value)
        {
            if (long.TryParse(value, NumberStyles.HexNumber, null, out long hex) == false)
                return new Tuple<bool, string>(false, value);

            // The returned text is the decimal form of the hex value, cut to 8 digits: "1A" gives
            // "26", "FFFFFFFFFF" gives "10995116".
            var max = hex.ToString().Length <= 8
                ? hex.ToString()
                : hex.ToString().Substring(0, 8);

            return new Tuple<bool, string>(true, max);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] HextToBytes(string value)
        {
            // Each even index starts a two-digit pair, so "0AFF" becomes {0x0A, 0xFF}; the input
            // needs an even length.
            return Enumerable.Range(0, value.Length)
                .Where(x => x % 2 == 0)
                .Select(b => Convert.ToByte(value.Substring(b, 2), 16))
                .ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BytesToHex(byte[] value)
        {
            // BitConverter joins bytes as "0A-FF"; removing the dashes gives "0AFF", in uppercase.
            return BitConverter.ToString(value).Replace("-", "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string IntToHex(string value)
        {
            try
            {
                return int.Parse(value).ToString("x");
            }
            catch
            {
                // Text that int.Parse rejects comes back unchanged, so "255" gives "ff" but "abc"
                // stays "abc".
                return value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string IntToHex(int value)
        {
            return value.ToString("x");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int HexToInt(string value)
        {
            try
            {
                return int.Parse(value, NumberStyles.HexNumber);
            }
            catch
            {
                // -1 is returned for any hex text that int.Parse rejects.
                return -1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AdemcoCodeReplace(string value)
        {
            // Only the first two characters are rewritten, so "X1234" gives "F234" and "XX9" gives
            // "S9"; the value needs at least two characters.
            return value.Substring(0, 2)
                .Replace("X1", "F")
                .Replace("XX", "S")
                + value.Substring(2);
        }
    }
}
