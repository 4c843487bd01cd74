/*
 * Drives an Almaz711 TcpServer over loopback. A Receiver starts the server on a free port and
 * collects its event, repeat and connection callbacks into inboxes. Each test then writes framed
 * packets and checks the events, the echo reply, repeat filtering within the filter timeout, and
 * which socket the session for a reporting number is bound to.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EVBEBEX.Protocols;
using Xunit;

namespace EVBEBEX.Tests
{
    public class Almaz711Tests
    {
        // Odd length: number 0x8012, whose top bit is channel 1 and the rest number 18, then status
        // nibble 9 (echo bit and start code 1), then codes 0x0A and 0x0B.
        const string EchoPacket = "801290A0B";

        // Even length: number 5, no status nibble, code 0x0C.
        const string PlainPacket = "00050C";

        /// <summary>
        /// Each packet is preceded by a 0x10 byte, so Message(PlainPacket) is "\x1000050C".
        /// </summary>
        static string Message(params string[] packets) => string.Concat(packets.Select(p => "\x10" + p));

        class Receiver : IDisposable
        {
            public readonly EVBEBEX.Protocols.Almaz711.TcpServer Server = new EVBEBEX.Protocols.Almaz711.TcpServer();
            public readonly Inbox<ItemMainPacket> Events = new Inbox<ItemMainPacket>();
            public readonly Inbox<ItemMainPacket> Repeats = new Inbox<ItemMainPacket>();
            public readonly Inbox<IntPtr> Clients = new Inbox<IntPtr>();
            public readonly int Port = Loopback.FreePort();

            public Receiver()
            {
                // The handlers are attached before Start, so no early callback is lost.
                Server.ReceiveData += (s, e) => Events.Add(e);
                Server.ReceiveDataDouble += (s, e) => Repeats.Add(e);
                Server.ClientConnected += (s, id) => Clients.Add(id);
                Server.Start(Port);
            }

            public TcpClient Connect(out IntPtr id)
            {
                var peer = new TcpClient("127.0.0.1", Port);
                // Each connect takes the next reported client id before returning, so with two
                // connects in sequence each peer gets its own id.
                id = Clients.Next();
                return peer;
            }

            public void Dispose() => Server.Stop();
        }

        [Fact]
        public void EachCodeIsAnEventRepeatsAreMarkedEchoIsAnsweredAndTheSenderHasASession()
        {
            using (var receiver = new Receiver())
            using (var peer = receiver.Connect(out var id))
            {
                Loopback.Write(peer, Message(EchoPacket, PlainPacket));

                // The codes 0x0A and 0x0B from the echo packet and 0x0C from the plain one give
                // 10, 11 and 12; they are sorted, so arrival order is not assumed.
                var events = receiver.Events.Next(3, 5).OrderBy(e => int.Parse(e.Code)).ToList();
                Assert.Equal(new[] { "10", "11", "12" }, events.Select(e => e.Code));
                // Number 18 is 0x8012 without its top bit.
                Assert.All(events.Take(2), e => Assert.Equal(("1", "1", "18"), (e.Line, e.Receiver, e.Number)));
                // With no status nibble, the plain packet gets an empty Line and Receiver "0".
                Assert.Equal(("", "0", "5"), (events[2].Line, events[2].Receiver, events[2].Number));
                // The echo is answered with the packet text sent back, ending in 0x16.
                Assert.Equal(Encoding.ASCII.GetBytes(EchoPacket + "\x16"), Loopback.ReadUntil(peer, 0x16));
                // The session is found by the reporting number and carries the connecting socket's
                // id and address.
                var session = receiver.Server.SessionsManager.GetSessions("18").Single();
                Assert.Equal((id, "127.0.0.1"), (session.SocketID, session.IPAddress));

                // The same plain packet again within the default filter timeout is raised only as
                // a repeat, and no further event may arrive for 300 ms.
                Loopback.Write(peer, Message(PlainPacket));
                Assert.Equal("12", receiver.Repeats.Next().Code);
                Assert.True(receiver.Events.Quiet(300));
            }
        }

        [Fact]
        public void AnEventIsARepeatOnlyWithinTheFilterTimeout()
        {
            using (var receiver = new Receiver())
            using (var peer = receiver.Connect(out _))
            {
                // The 1100 ms wait below steps past this window, which is one second here.
                receiver.Server.FilterTimeout = 1;
                Loopback.Write(peer, Message(PlainPacket));
                receiver.Events.Next();
                Loopback.Write(peer, Message(PlainPacket));
                receiver.Repeats.Next();

                // Once the window has passed, the same packet is a new event again, not a repeat.
                Thread.Sleep(1100);
                Loopback.Write(peer, Message(PlainPacket));
                receiver.Events.Next();
                Assert.True(receiver.Repeats.Quiet(300));
            }
        }

        [Fact]
        public void ASessionMovesToTheSocketItsNumberNowReportsThrough()
        {
            using (var receiver = new Receiver())
            using (var first = receiver.Connect(out var firstId))
            using (var second = receiver.Connect(out var secondId))
            {
                Loopback.Write(first, Message(PlainPacket));
                receiver.Events.Next();
                Assert.Equal(firstId, receiver.Server.SessionsManager.GetSessions("5").Single().SocketID);

                // The same number from another socket within the window is still only a repeat,
                // yet its session moves to that socket.
                Loopback.Write(second, Message(PlainPacket));
                receiver.Repeats.Next();
                Assert.Equal(secondId, receiver.Server.SessionsManager.GetSessions("5").Single().SocketID);
            }
        }
    }
}
