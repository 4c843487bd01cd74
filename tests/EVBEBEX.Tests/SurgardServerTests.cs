/*
 * Starts a Surgard TCP server on a loopback port and sends it a record it cannot read as a frame.
 * The server answers with the byte 21 and raises no ReceiveData.
 */
using System.Net.Sockets;
using EVBEBEX.Protocols;
using Xunit;

namespace EVBEBEX.Tests
{
    public class SurgardServerTests
    {
        /// <summary>
        /// The frame's constants are hidden strings, so with the stand-in table no record reads.
        /// </summary>
        [Fact]
        public void ListensAndAnswers21ToARecordThatIsNotAFrame()
        {
            var server = new EVBEBEX.Protocols.Surgard.TcpServer();
            var status = new Inbox<ServerStatus>();
            var events = new Inbox<ItemMainPacket>();
            server.ServerStatus += (s, e) => status.Add(e);
            server.ReceiveData += (s, e) => events.Add(e);
            var port = Loopback.FreePort();
            server.Start(port);
            Assert.Equal(ServerStatus.Listen, status.Next());
            using (var peer = new TcpClient("127.0.0.1", port))
            {
                // "\x14" is byte 20, which ends the record.
                Loopback.Write(peer, "not a frame\x14");
                // Equality with a single 21 shows the reply is that one byte and nothing before
                // it.
                Assert.Equal(new byte[] { 21 }, Loopback.ReadUntil(peer, 21));
                Assert.True(events.Quiet(300));
            }
            server.Stop();
        }
    }
}
