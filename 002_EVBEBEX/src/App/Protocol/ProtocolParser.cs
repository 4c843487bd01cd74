/*
 * Parses raw protocol packet strings by fixed character positions. ClassifyPacket compares a one-
 * or two-character prefix with strings from Resources.StringTable to pick a PacketKind. The two
 * item parsers call it again through GetPacketKind before slicing their fields, so each returns
 * null for a packet of another kind. Slicing and lookups go through small wrappers that cast
 * object arguments to string. A packet too short for its layout makes Substring throw, and the
 * parsers catch this and return null. SplitFields separately breaks a packet into fields on a
 * single separator character.
 */
using System;

namespace App.Protocol {

    internal static class ProtocolParser {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] SplitFields(object data) {
            // The separator is the one character decoded from a single ASCII byte. With
            // RemoveEmptyEntries, leading, trailing or repeated separators produce no empty
            // fields, so "a", separator, separator, "b" splits into two fields. Null data is not
            // caught and throws NullReferenceException.
            char[] separators = (char[])GetChars(GetAsciiEncoding(), new byte[] {
                0x14
            });
            return (string[])SplitString(data, separators, System.StringSplitOptions.RemoveEmptyEntries);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PacketKind ClassifyPacket(object data) {
            // CommandPacket is the result both when no prefix matches and when the try block
            // throws, so callers cannot tell unrecognized text from text too short to read.
            PacketKind kind = PacketKind.CommandPacket;
            try {
                // The length test runs first, so a one- or two-character packet whose first
                // character matches is a main answer even if it would also match a later
                // two-character prefix. Empty data makes Substring(0, 1) throw and ends as
                // CommandPacket. One-character data that fails this test throws at the
                // two-character slice below and ends the same way.
                if (GetLength(data) <= 0x02 && IsEqual(SliceString(data, 0x00, 0x01), GetLookupString(0x0000034C))) {
                    kind = PacketKind.CommandMainAnswer;
                } else if (IsEqual(SliceString(data, 0x00, 0x02), GetLookupString(0x00000352))) {
                    kind = PacketKind.CommandGetZone;
                } else if (IsEqual(SliceString(data, 0x00, 0x02), GetLookupString(0x0000035A))) {
                    kind = PacketKind.CommandAnswer;
                }
            } catch {
            }
            return kind;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static EVBEBEX.Protocols.AnswerType ParseAnswerType(object text) {
            // None is returned for text that matches none of the four lookup strings and for any
            // exception raised while reading them.
            EVBEBEX.Protocols.AnswerType answerType = EVBEBEX.Protocols.AnswerType.None;
            try {
                // IsSameString uses the string == operator, so null text compares as unequal
                // instead of throwing. If two lookup strings were equal, the first branch would
                // win.
                if (IsSameString(text, GetLookupString(0x00000362))) {
                    answerType = EVBEBEX.Protocols.AnswerType.CommandArm;
                } else if (IsSameString(text, GetLookupString(0x0000036A))) {
                    answerType = EVBEBEX.Protocols.AnswerType.CommandDisarm;
                } else if (IsSameString(text, GetLookupString(0x00000372))) {
                    answerType = EVBEBEX.Protocols.AnswerType.CommandOutOn;
                } else if (IsSameString(text, GetLookupString(0x0000037A))) {
                    answerType = EVBEBEX.Protocols.AnswerType.CommandOutOff;
                }
            } catch {
                answerType = EVBEBEX.Protocols.AnswerType.None;
            }
            return answerType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static EVBEBEX.Protocols.ItemMainPacket ParseItemMainPacket(object data, bool convertHex) {
            try {
                // The kind is computed again here rather than passed in, so any string may be
                // given. Null or non-zone data returns null before any slicing.
                if (GetPacketKind(data) == PacketKind.CommandGetZone) {
                    // Fixed layout: receiver at 2..3, line at 4, number at 5..12, code at 13..16,
                    // section at 17..18, zone at 19..21; a packet shorter than 22 characters throws
                    // and returns null.
                    string receiver = (string)SliceString(data, 2, 2);
                    object line = SliceString(data, 4, 1);
                    string number = (string)TrimLeadingZeros(SliceString(data, 5, 8));
                    if (convertHex) {
                        // The number is replaced only when NumIsHex reports success; otherwise the
                        // raw trimmed text is kept.
                        System.Tuple<bool, string> hexResult = EVBEBEX.Protocols.HelpersMain.NumIsHex(number);
                        if (hexResult.Item1) {
                            number = hexResult.Item2;
                        }
                    }
                    // Worked example: for the code "ABCD", the first character "A" goes through
                    // both replacements, and the result is joined to "BCD" taken by
                    // SliceFrom(code, 1).
                    string code = (string)SliceString(data, 13, 4);
                    // Only the first code character goes through the two replacements,
                    // applied in order, so the second can act on the result of the first; the
                    // remaining three characters are appended unchanged.
                    code = (string)ConcatStrings(ReplaceText(ReplaceText(SliceString(code, 0, 1), GetLookupString(0x00000012), GetLookupString(0x00000018)), GetLookupString(0x0000001E), GetLookupString(0x00000024)), SliceFrom(code, 0x01));
                    string section = (string)TrimLeadingZeros(SliceString(data, 0x11, 0x02));
                    string zone = (string)TrimLeadingZeros(SliceString(data, 0x13, 0x03));
                    return new EVBEBEX.Protocols.ItemMainPacket((string)line, receiver, number, code, section, zone);
                }
                return null;
            } catch {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static EVBEBEX.Protocols.ItemAnswerPacket ParseItemAnswerPacket(object data, bool convertHex) {
            string number = default;
            System.Tuple<bool, string> hexResult = default;
            try {
                // Answer layout: number at 2..9, answer code at 10..11, section at 12..13, user at
                // 14..16, temporary flag at 17; a packet shorter than 18 characters throws and
                // returns null.
                if (GetPacketKind(data) == PacketKind.CommandAnswer) {
                    number = (string)TrimLeadingZeros(SliceString(data, 2, 8));
                    if (convertHex) {
                        hexResult = EVBEBEX.Protocols.HelpersMain.NumIsHex(number);
                        if (hexResult.Item1) {
                            number = hexResult.Item2;
                        }
                    }
                    // An unrecognized two-character answer code gives AnswerType.None rather than
                    // a null packet, so callers must check the type themselves.
                    EVBEBEX.Protocols.AnswerType answerType = GetAnswerType(SliceString(data, 0x0A, 0x02));
                    // Unlike the number, section and user are not passed through
                    // TrimLeadingZeros, so their leading zeros remain.
                    string section = (string)SliceString(data, 0x0C, 0x02);
                    string userValue = (string)SliceString(data, 0x0E, 0x03);
                    // The temporary flag is a one-character comparison against the same lookup
                    // string used for the first code replacement.
                    bool isTemporary = IsEqual(SliceString(data, 0x11, 0x01), GetLookupString(0x00000012));
                    // Arguments are passed positionally in the order answer type, number, section,
                    // user, flag; keep this order if the layout changes.
                    return new EVBEBEX.Protocols.ItemAnswerPacket(answerType, number, section, userValue, isTemporary);
                }
                return null;
            } catch {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAsciiEncoding() {
            // Encoding.ASCII maps each byte below 0x80 to the char with the same code, so the
            // one-byte array above decodes to exactly one separator character.
            return System.Text.Encoding.ASCII;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetChars(object encoding, object bytes) {
            return ((System.Text.Encoding)encoding).GetChars((byte[])bytes);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SplitString(object text, object separators, System.StringSplitOptions options) {
            return ((string)text).Split((char[])separators, options);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetLength(object text) {
            return ((string)text).Length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SliceString(object text, int start, int length) {
            // Substring throws ArgumentOutOfRangeException when start plus length passes the end
            // of the text. The parsers depend on catching this to return null for short packets.
            return ((string)text).Substring(start, length);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLookupString(int key) {
            // Reads the same string table as ProtocolMessage.GetResourceText, so a key here and
            // there refers to the same entry.
            return Resources.StringTable.GetString(key);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsEqual(object left, object right) {
            // Equals is called on the left operand, so a null left throws NullReferenceException,
            // while a null right simply gives false. IsSameString below tolerates null on both
            // sides.
            return ((string)left).Equals((string)right);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsSameString(object left, object right) {
            return (string)left == (string)right;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static PacketKind GetPacketKind(object data) {
            // Delegates to ClassifyPacket, so the parsers inherit its fallback to CommandPacket on
            // any error.
            return ClassifyPacket(data);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TrimLeadingZeros(object text) {
            // Does the same as ProtocolMessage.TrimLeadingZeros: both pass the text to
            // HelpersMain.NullDelete. A change to one should be matched in the other, so messages
            // and parsed packets keep the same number.
            return EVBEBEX.Protocols.HelpersMain.NullDelete((string)text);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReplaceText(object text, object oldValue, object newValue) {
            // Replace returns a new string with every occurrence of oldValue changed and leaves
            // the input as it was. This is why the nested calls in ParseItemMainPacket work on
            // each other's results.
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SliceFrom(object text, int start) {
            // Substring from a start equal to the length returns an empty string, so a
            // one-character code would still concatenate cleanly. Only a start past the end
            // throws.
            return ((string)text).Substring(start);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second) {
            return string.Concat((string)first, (string)second);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static EVBEBEX.Protocols.AnswerType GetAnswerType(object text) {
            // ParseAnswerType catches its own exceptions and returns None. A failure in the answer
            // code therefore never ends in the caller's catch.
            return ParseAnswerType(text);
        }
    }

}
