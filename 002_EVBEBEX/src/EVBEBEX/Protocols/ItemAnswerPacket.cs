/*
 * One answer record: its type, number, section, zone and result, stamped with the local time when
 * the object was created. Only code in the same assembly can construct it or set its properties.
 */
using System;
using System.Runtime.CompilerServices;

namespace EVBEBEX.Protocols
{
    public class ItemAnswerPacket
    {
        public DateTime PacketTime { get; internal set; }

        public AnswerType Type { get; internal set; }

        public string Number { get; internal set; }

        public string Section { get; internal set; }

        public string Zone { get; internal set; }

        public bool Result { get; internal set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ItemAnswerPacket()
        {
            // The stamp is the local time of creation, not a time read from the answer.
            PacketTime = DateTime.Now;
            // The strings start empty rather than null; Type and Result keep their default values.
            Number = string.Empty;
            Section = string.Empty;
            Zone = string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ItemAnswerPacket(AnswerType type, string num, string section, string zone, bool result)
        {
            PacketTime = DateTime.Now;
            Type = type;
            Number = num;
            Section = section;
            Zone = zone;
            Result = result;
        }
    }
}
