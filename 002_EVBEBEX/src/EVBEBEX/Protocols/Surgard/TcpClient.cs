/*
 * Surgard-protocol TCP client that sends queued packets one at a time and moves through the queue
 * according to single-byte replies from the peer. Outgoing packets are encoded by EncodeItemPacket
 * and written only while the socket is connected. A one-byte reply either reports the head
 * packet's status and sends the next one, or discards the head. Replies of any other length get
 * only the base handling.
 */
using CYSANIX.Sockets.Arguments;
using EVBEBEX.Protocols.Arguments;
using EVBEBEX.Protocols.BaseClasses;
using System;
using System.Runtime.CompilerServices;
using static PacketParsing.PacketHelpers;

namespace EVBEBEX.Protocols.Surgard
{
    public class TcpClient : MainTcpClient
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TcpClient() : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TcpClient(string host, int port) : base(host, port)
        {
        }

        public override ProtocolType DataType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtocolType.Surgard; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void SocketClient_ReceiveMessage(object sender, ReceiveClientArgs e)
        {
            byte reply;
            // The base handler runs first, so it sees every message, including the one-byte
            // replies handled below.
            base.SocketClient_ReceiveMessage(sender, e);
            try
            {
                // Multi-byte messages are not treated as replies and leave the queue untouched.
                if (e.MessageBytes.Length == 1)
                {
                    reply = e.MessageBytes[0];
                    // Byte 6 is the acknowledgement: the head packet's status is reported, the
                    // packet is removed, and then the next waiting packet, if any, is sent. TakeNext
                    // must come after Pop so that the following item is sent rather than the one
                    // just acknowledged.
                    if (reply == 6)
                    {
                        if (packetQueue.Get() != null)
                        {
                            CallSendStatus(packetQueue.Get());
                            packetQueue.Pop();
                            if (packetQueue.TakeNext() is ItemMainPacket next)
                                SendFromQueue(next);
                        }
                    }
                    else if (reply == 21)
                    {
                        // Reply 21 drops the head packet without reporting a status and without
                        // sending the next queued item.
                        packetQueue.Pop();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported through the error event and not rethrown, so one bad
                // reply does not stop message handling.
                CallErrorMessage(new DataErrorArgs(ex.StackTrace, Resources.StringTable.GetString(130) + ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void SendFromQueue(ItemMainPacket packet)
        {
            // While disconnected the packet is not written, and the queue is not changed here.
            if (SocketClient.IsConnected)
            {
                Send(EncodeItemPacket(packet));
            }
        }
    }
}
