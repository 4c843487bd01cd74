/*
 * Builds a message from a raw packet string. The constructor classifies the text through
 * ProtocolParser.ClassifyPacket and rejects unrecognized non-empty text with an ArgumentException.
 * For zone and answer packets it fills Number from an eight-character slice. The other fields
 * start as empty strings and change only through their setters, and TryCreate wraps the
 * constructor so that any exception becomes null.
 */
using System;

namespace App.Messages {

    internal class ProtocolMessage {

        private PacketKind kind;

        private string number = string.Empty;

        private string details = string.Empty;

        private string title = string.Empty;

        public PacketKind Kind() {
            return kind;
        }

        public void SetKind(PacketKind newKind) {
            kind = newKind;
        }

        public string Number() {
            return number;
        }

        public void SetNumber(string newNumber) {
            number = newNumber;
        }

        public string Details() {
            return details;
        }

        public void SetDetails(string newDetails) {
            details = newDetails;
        }

        public string Title() {
            return title;
        }

        public void SetTitle(string newTitle) {
            title = newTitle;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ProtocolMessage(string data) {
            // ClassifyPacket falls back to CommandPacket when nothing matches and when slicing
            // fails. Null or empty data therefore passes the check below and yields a message with
            // no number set, while any other unrecognized text throws.
            PacketKind packetType = ClassifyKind(data);
            if (packetType == PacketKind.CommandPacket && !string.IsNullOrEmpty(data)) {
                throw new ArgumentException((string)GetResourceText(0x00000382));
            }
            // Answer packets are read at offset 5 here, the zone-packet offset, while the answer
            // parser reads the number from offset 2, so the two give different numbers for the same
            // answer packet.
            if (packetType == PacketKind.CommandGetZone || packetType == PacketKind.CommandAnswer) {
                // Substring(5, 8) needs at least 13 characters, so a shorter zone or answer packet
                // throws ArgumentOutOfRangeException out of the constructor.
                string numberStr = (string)TrimLeadingZeros(SliceText(data, 5, 8));

                Tuple<bool, string> numberResult = EVBEBEX.Protocols.HelpersMain.NumIsHex(numberStr);
                // Number holds the NumIsHex result when it succeeds and the trimmed text otherwise,
                // with no flag to tell which.
                SetNumber(numberResult.Item1 ? numberResult.Item2 : numberStr);
            }
        }

        /// <summary>
        /// Catches every exception, including the ArgumentException above and slicing errors, and
        /// returns null instead. It is an instance method, so a caller needs an existing message to
        /// reach it.
        /// </summary>
        public ProtocolMessage TryCreate(string data) {
            try {
                return new ProtocolMessage(data);
            } catch {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static PacketKind ClassifyKind(object data) {
            return App.Protocol.ProtocolParser.ClassifyPacket(data);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResourceText(int key) {
            return Resources.StringTable.GetString(key);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SliceText(object text, int start, int length) {
            // The argument is cast to string before slicing, so a non-string argument throws
            // InvalidCastException.
            return ((string)text).Substring(start, length);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TrimLeadingZeros(object text) {
            return EVBEBEX.Protocols.HelpersMain.NullDelete((string)text);
        }
    }

}
