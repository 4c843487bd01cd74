/*
 * Converts between text frames and ItemMainPacket objects. SplitRecords breaks received text into
 * records at bytes of value 20. IsValidFrame checks the first character and the two characters at
 * index 5 against string-table values. ParseItemPacket then reads fixed-position fields from a
 * valid frame. EncodeItemPacket formats the fields back into bytes and ends them with the same
 * value-20 byte, so one encoded packet splits back into one record.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using EVBEBEX.Protocols;

namespace PacketParsing
{
    internal static class PacketHelpers
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] SplitRecords(object data)
        {
            // RemoveEmptyEntries means adjacent or trailing separators yield no empty records.
            return ((string)data).Split(Encoding.ASCII.GetChars(new byte[] { 20 }), StringSplitOptions.RemoveEmptyEntries);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidFrame(object frame)
        {
            string text = (string)frame;
            // Null or empty text is rejected before any Substring call.
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            if (text.Substring(0, 1) != Resources.StringTable.GetString(60))
            {
                return false;
            }

            // Text shorter than 7 characters makes Substring throw; inside ParseItemPacket that
            // exception becomes a null result.
            return text.Substring(5, 2) == Resources.StringTable.GetString(66) || text.Substring(5, 2) == Resources.StringTable.GetString(74);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ItemMainPacket ParseItemPacket(object frame, bool convertHex)
        {
            int offset;
            string receiver;
            ItemMainPacket packet;
            try
            {
                if (IsValidFrame(frame))
                {
                    string text = (string)frame;
                    offset = 0;
                    // The account-number field widens with frame length, shifting every later
                    // field. At length 20 the offset is 0: number at 7–10, code at 11–14, section
                    // at 15–16, zone at 17–19. At 22 the offset is 2, giving a 6-character number
                    // and the zone at 19–21. At 24 the offset is 4, giving an 8-character number.
                    if (text.Length == 22)
                    {
                        offset += 2;
                    }

                    if (text.Length == 24)
                    {
                        offset += 4;
                    }

                    receiver = text.Substring(1, 2);
                    string line = text.Substring(3, 1);
                    string number = EVBEBEX.Protocols.HelpersMain.NullDelete(text.Substring(7, 4 + offset));
                    // The number is replaced only when NumIsHex reports success; otherwise the
                    // parsed text is kept.
                    if (convertHex)
                    {
                        Tuple<bool, string> hexResult;
                        hexResult = EVBEBEX.Protocols.HelpersMain.NumIsHex(number);
                        if (hexResult.Item1)
                        {
                            number = hexResult.Item2;
                        }
                    }
                    string code, section, zone;
                    code = text.Substring(11 + offset, 4);
                    code = EVBEBEX.Protocols.HelpersMain.AdemcoCodeReplace(code);
                    section = EVBEBEX.Protocols.HelpersMain.NullDelete(text.Substring(15 + offset, 2));
                    zone = EVBEBEX.Protocols.HelpersMain.NullDelete(text.Substring(17 + offset, 3));
                    packet = new ItemMainPacket(line, receiver, number, code, section, zone);
                }
                else
                {
                    packet = null;
                }
            }
            catch
            {
                packet = null;
            }

            return packet;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] EncodeItemPacket(object packet)
        {
            ItemMainPacket item = (ItemMainPacket)packet;
            string receiver, line, number, code, text;
            byte[] body, terminator;
            receiver = EVBEBEX.Protocols.HelpersMain.NullAdd(item.Receiver, 2);
            line = EVBEBEX.Protocols.HelpersMain.NullAdd(item.Line, 1);
            number = item.Number;

            // Number lengths 7, 5 and 1–3 go to NullAdd with targets 8, 6 and 4. Lengths 4, 6, 8
            // or more are left as they are, and so is an empty number. Only one branch can match,
            // because each target lies outside the later ranges.
            if (number.Length < 8 && number.Length > 6)
            {
                number = EVBEBEX.Protocols.HelpersMain.NullAdd(number, 8);
            }

            if (number.Length < 6 && number.Length > 4)
            {
                number = EVBEBEX.Protocols.HelpersMain.NullAdd(number, 6);
            }

            if (number.Length < 4 && number.Length > 0)
            {
                number = EVBEBEX.Protocols.HelpersMain.NullAdd(number, 4);
            }

            code = EVBEBEX.Protocols.HelpersMain.NullAdd(item.Code, 4);
            text = string.Format(Resources.StringTable.GetString(82), new object[] { receiver, line, number, code, EVBEBEX.Protocols.HelpersMain.NullAdd(item.Section, 2), EVBEBEX.Protocols.HelpersMain.NullAdd(item.Zone, 3) });
            body = Encoding.UTF8.GetBytes(text);
            terminator = new byte[] { 20 };
            // The trailing value-20 byte is the separator SplitRecords cuts on.
            return body.Concat(terminator).ToArray();
        }
    }
}
