/*
 * Holds one item event taken from an item packet, stamped with its creation time, so the caller
 * can check how long it has waited before sending.
 */
using System;
using Common.DataAssistant;
using EVBEBEX.Protocols;

namespace MelvoNix
{
    public class ItemEvent
    {
        public int Index { get; set; }
        public int ThreadIndex { get; set; }
        public DateTime Time { get; set; }
        public string Number { get; set; }
        public string Code { get; set; }
        public string Section { get; set; }
        public string Zone { get; set; }


        /// <summary>
        /// Index and ThreadIndex start at -1 and the strings start empty, so no field is left null.
        /// </summary>
        public ItemEvent()
        {
            Index = -1;
            ThreadIndex = -1;
            Time = DateTime.Now;
            Number = string.Empty;
            Section = string.Empty;
            Zone = string.Empty;
            Code = string.Empty;
        }

        /// <summary>
        /// Chaining to the default constructor sets Time and both indexes before the four strings
        /// are assigned.
        /// </summary>
        public ItemEvent(string num, string code, string section, string zone) : this()
        {
            Number = num;
            Code = code;
            Section = section;
            Zone = zone;
        }

        public bool IsTimeToSend(int minutes)
        {
            var get_sec = Time.DifferenceSeconds();

            // Compares whole seconds, so with minutes 5 this is true once DifferenceSeconds on
            // Time reaches 300.
            return get_sec >= minutes * 60;
        }

        public override string ToString()
        {
            // Code comes last, after Zone: Number 12, Section A, Zone 3, Code X gives
            // (12).(A).(3).(X).
            return string.Format("({0}).({1}).({2}).({3})", Number, Section, Zone, Code);
        }


        public static ItemEvent Build(ItemMainPacket packet, int thread_ind = -1)
        {
            // Any exception while reading the packet returns null, so callers must check the
            // result.
            try
            {
                var ie = new ItemEvent(packet.Number, packet.Code, packet.Section, packet.Zone);
                ie.ThreadIndex = thread_ind;
                return ie;
            }
            catch
            {
                return null;
            }
        }
    }

}
