/*
 * Splits raw text into fields and expands a parsed PacketStructure into one ItemMainPacket per
 * code, each sharing the packet's start code, channel and number.
 */
using CYSANIX.Sockets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EVBEBEX.Protocols.Almaz711
{
    public class PacketHelper
    {

        public static string[] DataSeparator(string value)
        {
            // Splits on the 0x10 control character and drops empty pieces, so adjacent or trailing
            // separators yield no blank fields.
            return value.Split(Encoding.ASCII.GetChars(new byte[] { 0x10 }), StringSplitOptions.RemoveEmptyEntries);
        }

        public static List<ItemMainPacket> ParsePacket(PacketStructure value)
        {
            var list = new List<ItemMainPacket>();
            foreach(var item in value.Codes.ToArray())
            {
                // The last two arguments are fixed at "0" for every item.
                list.Add(new ItemMainPacket(value.StartCode, value.Kanal, value.Number, item, "0", "0"));
            }
            return list;
        }
    }
}
