/*
 * Provides the Kondor protocol variant of the shared TCP server. It reports its protocol type and
 * passes received messages straight to the base class.
 */
using CYSANIX.Sockets.Arguments;
using EVBEBEX.Protocols.BaseClasses;
using EVBEBEX.Protocols.Kondor;
using System.Collections.Concurrent;

namespace EVBEBEX.Protocols.Kondor
{
    public class TcpServer : MainTcpServer
    {


        public override ProtocolType DataType
        {
            get
            {
                return ProtocolType.Kondor;
            }
        }


        public TcpServer()
        {
        }


        public TcpServer(int port) : base(port)
        {
        }



        protected internal override void SocketServer_ReceiveMessage(object sender, ReceiveServerArgs e)
        {
            base.SocketServer_ReceiveMessage(sender, e);
        }




        protected internal override void SendHeartbeat(byte[] data)
        {
            // Ignores the data argument and always sends the single byte 0x23 through the base
            // implementation.
            base.SendHeartbeat(new byte[] { 0x23 });
        }
    }
}
