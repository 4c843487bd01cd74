/*
 * Builds text command messages from format strings held in the string table and appends to each a
 * CRC of the whole message as hex. Most fields are passed through HelpersMain.NullAdd with a fixed
 * width: 8 for the first value, 2 for a section and 3 for the last value. EncodeWithTerminator
 * turns a finished message into ASCII bytes for sending.
 */
using System.Linq;
using System.Text;
using Checksum;
using EVBEBEX.Protocols;
using Resources;

namespace Formatting
{
    internal static class ProtocolFormatter
    {
        public static byte[] EncodeWithTerminator(object message)
        {
            byte[] package = Encoding.ASCII.GetBytes((string)message);
            byte[] end = new byte[] { 0x06 };
            // The result is one byte longer than the message, and the 0x06 byte is always last.
            return package.Concat(end).ToArray();
        }

        public static string FormatEventAck(object first, object second)
        {
            // Event acknowledgements insert both values as given, with no width handling.
            string message = string.Format(StringTable.GetString(560), first, second);
            return AppendCrc(message);
        }

        public static string FormatArm(object first, object second)
        {
            string message = string.Format(StringTable.GetString(588), PadZeros(first, 8), PadZeros(second, 3));
            return AppendCrc(message);
        }

        public static string FormatArmSection(object first, object second, object third)
        {
            string message = string.Format(StringTable.GetString(630), PadZeros(first, 8), PadZeros(second, 2), PadZeros(third, 3));
            return AppendCrc(message);
        }

        public static string FormatDisarm(object first, object second)
        {
            string message = string.Format(StringTable.GetString(674), PadZeros(first, 8), PadZeros(second, 3));
            return AppendCrc(message);
        }

        public static string FormatDisarmSection(object first, object second, object third)
        {
            string message = string.Format(StringTable.GetString(716), PadZeros(first, 8), PadZeros(second, 2), PadZeros(third, 3));
            return AppendCrc(message);
        }

        public static string FormatOutputOn(object first, object second)
        {
            string message = string.Format(StringTable.GetString(760), PadZeros(first, 8), PadZeros(second, 3));
            return AppendCrc(message);
        }

        public static string FormatOutputOff(object first, object second)
        {
            string message = string.Format(StringTable.GetString(802), PadZeros(first, 8), PadZeros(second, 3));
            return AppendCrc(message);
        }

        #region Private Members
        /// <summary>
        /// The CRC routine reads the message itself as hex digits. So every formatted message must
        /// be an even number of hex characters and decode to at most 100 bytes, or the conversion
        /// fails.
        /// </summary>
        private static string AppendCrc(string message)
        {
            return string.Concat(message, Crc32Codec.ComputeCrc32Hex(message));
        }

        private static string PadZeros(object value, int length)
        {
            // Arguments must be strings or null, because any other type fails this cast.
            return HelpersMain.NullAdd((string)value, length);
        }
        #endregion
    }
}
