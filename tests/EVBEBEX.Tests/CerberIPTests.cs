using System.Net.Sockets;
using EVBEBEX.Protocols;
using EVBEBEX.Protocols.Arguments;
using Xunit;

namespace EVBEBEX.Tests
{
    public class CerberIPTests
    {
        /// <summary>
        /// The packet kinds and command frames are hidden strings; with the stand-in table every
        /// packet reads as a plain command packet, so none registers a session or an event, and
        /// commands find no session to go to.
        /// </summary>
        [Fact]
        public void PacketsAreReadButWithHiddenFramesNoneIsAnEventAndCommandsFindNoSession()
        {
            var server = new EVBEBEX.Protocols.CerberIP.TcpServer();
            var stream = new Inbox<DataStreamArgs>();
            var events = new Inbox<ItemMainPacket>();
            var errors = new Inbox<DataErrorArgs>();
            server.DataStream += (s, e) => stream.Add(e);
            server.ReceiveData += (s, e) => events.Add(e);
            server.ErrorMessage += (s, e) => errors.Add(e);
            var port = Loopback.FreePort();
            server.Start(port);
            using (var peer = new TcpClient("127.0.0.1", port))
            {
                Loopback.Write(peer, "\x14" + "0102E13000000012ABCD0102001" + "\x14" + "02" + "\x14");
                Assert.Equal(DataStreamType.Read, stream.Next().StreamType);
                Assert.True(events.Quiet(300));
                Assert.Empty(server.SessionsManager.GetSessions("12"));

                server.CommandToArm("12", 1, 5);
                server.CommandToDisarm("12");
                server.CommandOutOn("12", 3);
                Assert.True(stream.Quiet(300));
                Assert.True(errors.Quiet(0));
            }
            server.Stop();
        }
    }
}
