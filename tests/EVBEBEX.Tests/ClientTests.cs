/*
 * Drives the Surgard TCP client against a loopback listener and checks what its events report.
 * Each handler pushes into an Inbox, so a test can wait, with a time limit, for the next status,
 * sent packet or error in the order they were raised. The tests cover three things: connecting,
 * reconnecting after the peer closes, and stopping on Disconnect; the idle heartbeat; and a send
 * queue that lets one record go at a time, moving on only when the receiver answers.
 */
using System.Linq;
using EVBEBEX.Protocols;
using EVBEBEX.Protocols.Arguments;
using Xunit;

namespace EVBEBEX.Tests
{
    public class ClientTests
    {
        /// <summary>
        /// A Surgard client that beats every second.
        /// </summary>
        class QuickSurgardClient : EVBEBEX.Protocols.Surgard.TcpClient
        {
            /// <summary>
            /// The empty setter throws away any value assigned, so the getter's 1 always holds and
            /// the idle test finishes quickly.
            /// </summary>
            public override int HeartbeatInterval { get => 1; set { } }
        }

        /// <summary>
        /// Waits up to 10 seconds for each of two statuses. Sorting by enum value means the check
        /// holds whichever task raises its status first, because the expected array is already in
        /// that order.
        /// </summary>
        static void AssertConnects(Inbox<ClientStatus> status)
        {
            // Connection is raised before the attempt and Connect after it, each on a task.
            Assert.Equal(new[] { ClientStatus.Connection, ClientStatus.Connect }, status.Next(2, 10).OrderBy(s => s).ToArray());
        }

        [Fact]
        public void ClientConnectsComesBackAfterThePeerClosesAndStopsOnDisconnect()
        {
            var listener = Loopback.Listen();
            var client = new EVBEBEX.Protocols.Surgard.TcpClient();
            var status = new Inbox<ClientStatus>();
            client.ClientStatus += (s, e) => status.Add(e);

            // Connect returns before the statuses arrive, so AssertConnects has to wait for them.
            client.Connect("127.0.0.1", Loopback.Port(listener));
            AssertConnects(status);
            Assert.True(client.IsClientConnected);

            // The listener is still open, so after the peer closes the client reports Disconnect
            // and then a fresh Connection/Connect pair.
            listener.AcceptTcpClient().Close();
            Assert.Equal(ClientStatus.Disconnect, status.Next());
            AssertConnects(status);
            Assert.True(client.IsClientConnected);

            // After an explicit Disconnect, IsClientStart is false and no reconnect pair follows.
            client.Disconnect();
            Assert.Equal(ClientStatus.Disconnect, status.Next());
            Assert.False(client.IsClientConnected);
            Assert.False(client.IsClientStart);
            listener.Stop();
        }

        [Fact]
        public void IdleClientSendsAZeroByteHeartbeat()
        {
            var listener = Loopback.Listen();
            var client = new QuickSurgardClient();
            client.Connect("127.0.0.1", Loopback.Port(listener));
            // Since the result must equal a single zero byte, the heartbeat has to be the first
            // thing written on the connection.
            using (var peer = listener.AcceptTcpClient())
                Assert.Equal(new byte[] { 0 }, Loopback.ReadUntil(peer, 0));
            client.Disconnect();
            listener.Stop();
        }

        [Fact]
        public void SurgardClientSendsOneRecordAtATimeAndMovesOnWithTheReceiversAnswer()
        {
            var listener = Loopback.Listen();
            var client = new EVBEBEX.Protocols.Surgard.TcpClient();
            var status = new Inbox<ClientStatus>();
            var sent = new Inbox<ItemMainPacket>();
            var errors = new Inbox<DataErrorArgs>();
            client.ClientStatus += (s, e) => status.Add(e);
            client.SendStatus += (s, e) => sent.Add(e);
            client.ErrorMessage += (s, e) => errors.Add(e);
            client.Connect("127.0.0.1", Loopback.Port(listener));
            AssertConnects(status);
            using (var peer = listener.AcceptTcpClient())
            {
                var first = new ItemMainPacket("1234", "E130", "01", "001");
                var second = new ItemMainPacket("1234", "E131", "01", "002");
                client.Send(first);
                client.Send(second);

                // A record ends with the byte 20; its text comes from a hidden format.
                Loopback.ReadUntil(peer, 20);
                // No SendStatus may come before the receiver answers. An Available of zero shows
                // the second record has not been written yet.
                Assert.True(sent.Quiet(300));
                Assert.Equal(0, peer.Available);

                // Byte 6 releases the first record. SendStatus hands back the very instance that
                // was passed to Send, and only then is the second record written.
                Loopback.Write(peer, 6);
                Assert.Same(first, sent.Next());
                Loopback.ReadUntil(peer, 20);

                // Acknowledging the last record sends nothing more.
                Loopback.Write(peer, 6);
                Assert.Same(second, sent.Next());

                client.Send(new ItemMainPacket("1234", "E132", "01", "003"));
                Loopback.ReadUntil(peer, 20);
                // The 21 comes first and the 6 after it. For 500 ms after both, the test expects
                // no SendStatus and no further bytes.
                Loopback.Write(peer, 21);
                Loopback.Write(peer, 6);
                Assert.True(sent.Quiet(500));
                Assert.Equal(0, peer.Available);
            }
            // Quiet(0) checks the queue at once without waiting, since every exchange above has
            // already finished.
            Assert.True(errors.Quiet(0), "an error was raised");
            client.Disconnect();
            listener.Stop();
        }
    }
}
