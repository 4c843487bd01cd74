using System;
using CYSANIX.Sockets.Arguments;
using EVBEBEX.Protocols.Arguments;
using EVBEBEX.Protocols.BaseClasses;
using static PacketParsing.PacketHelpers;

namespace EVBEBEX.Protocols.Surgard
{
    /// <summary>
    /// Surgard receiver: reads the records a Surgard transmitter sends and answers each one, 6 for a
    /// record it read and 21 for one it could not.
    /// </summary>
    public class TcpServer : MainTcpServer
    {
        public TcpServer()
        {
        }

        public TcpServer(int port) : base(port)
        {
        }

        public override ProtocolType DataType => ProtocolType.Surgard;

        protected internal override void SocketServer_ReceiveMessage(object sender, ReceiveServerArgs e)
        {
            base.SocketServer_ReceiveMessage(sender, e);
            try
            {
                foreach (var record in SplitRecords(e.MessageString))
                {
                    var packet = ParseItemPacket(record, NumberIsHEX);
                    if (packet == null)
                    {
                        Send(e.ClientID, new byte[] { 21 });
                        continue;
                    }
                    // As Almaz711 does: the number moves to this client when another one held it.
                    var client = SocketServer.ConnectionList.Find(c => c.SocketID == e.ClientID);
                    if (client != null && !SessionsManager.Register(packet.Number, e.ClientID, client.RemoteIP, 0))
                        SessionsManager.MoveSession(e.ClientID, packet.Number);
                    ReceivePacket++;
                    if (GetRepeatFilter().IsRepeat(packet, FilterTimeout, FilterOnlyMain))
                        CallReceiveDataDouble(packet);
                    else
                        CallReceiveData(packet);
                    Send(e.ClientID, new byte[] { 6 });
                }
            }
            catch (Exception ex)
            {
                CallErrorMessage(new DataErrorArgs(ex.StackTrace, ex.Message));
            }
        }
    }
}
