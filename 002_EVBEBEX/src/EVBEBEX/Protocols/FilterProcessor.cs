using System.Collections.Generic;

namespace EVBEBEX.Protocols
{
    /// <summary>
    /// The events a server has raised lately, to tell a repeat from a new event.
    /// </summary>
    internal class FilterProcessor
    {
        readonly List<ItemMainPacket> seen = new List<ItemMainPacket>();

        /// <summary>
        /// Forgets every event.
        /// </summary>
        internal void Clear()
        {
            lock (seen)
                seen.Clear();
        }

        /// <summary>
        /// True when an equal event came less than timeout seconds before this one; with onlyMain
        /// the line and receiver are not compared. The event is remembered either way.
        /// </summary>
        internal bool IsRepeat(ItemMainPacket packet, int timeout, bool onlyMain)
        {
            lock (seen)
            {
                seen.RemoveAll(p => (packet.PacketTime - p.PacketTime).TotalSeconds >= timeout);
                var repeat = seen.Exists(p => onlyMain ? p.EqualsData(packet) : p.EqualsDataFull(packet));
                seen.Add(packet);
                return repeat;
            }
        }
    }
}
