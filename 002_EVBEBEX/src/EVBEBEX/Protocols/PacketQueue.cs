using System.Collections.Generic;

namespace EVBEBEX.Protocols
{
    /// <summary>
    /// A client's outgoing packets: they wait in order, and one at a time is in flight until the
    /// peer acknowledges or rejects it.
    /// </summary>
    internal class PacketQueue
    {
        readonly Queue<ItemMainPacket> waiting = new Queue<ItemMainPacket>();

        ItemMainPacket inFlight;

        /// <summary>
        /// Queues a packet behind the others.
        /// </summary>
        internal void Enqueue(ItemMainPacket packet)
        {
            lock (waiting)
                waiting.Enqueue(packet);
        }

        /// <summary>
        /// The packet sent and not yet answered, or null.
        /// </summary>
        internal ItemMainPacket Get()
        {
            lock (waiting)
                return inFlight;
        }

        /// <summary>
        /// The number of packets not yet answered: those waiting and the one in flight.
        /// </summary>
        internal int Count()
        {
            lock (waiting)
                return waiting.Count + (inFlight == null ? 0 : 1);
        }

        /// <summary>
        /// Whether the next packet may go: one waits and none is in flight.
        /// </summary>
        internal bool CanSendNext()
        {
            lock (waiting)
                return inFlight == null && waiting.Count > 0;
        }

        /// <summary>
        /// Takes the next waiting packet into flight and gives it, or null when none waits.
        /// </summary>
        internal ItemMainPacket TakeNext()
        {
            lock (waiting)
                return inFlight = waiting.Count > 0 ? waiting.Dequeue() : null;
        }

        /// <summary>
        /// The peer answered the packet in flight: it is done.
        /// </summary>
        internal void Pop()
        {
            lock (waiting)
                inFlight = null;
        }

        /// <summary>
        /// Forgets every packet.
        /// </summary>
        internal void Clear()
        {
            lock (waiting)
            {
                waiting.Clear();
                inFlight = null;
            }
        }
    }
}
