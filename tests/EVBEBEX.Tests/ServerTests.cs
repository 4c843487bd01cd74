/*
 * Runs Kondor TCP servers on loopback ports and checks three things. First, the lifecycle of
 * listen, accept, send, kick and stop, as seen through ServerStatus,
 * ClientConnected/ClientDisconnected and DataStream. Second, the error and watchdog retry when the
 * port is already taken. Third, that incoming data is reported and the heartbeat is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CYSANIX.Sockets.Value;
using EVBEBEX.Protocols;
using EVBEBEX.Protocols.Arguments;
using Xunit;

namespace EVBEBEX.Tests
{
    public class ServerTests
    {
        /// <summary>
        /// A Kondor server that shows its connection list and beats every second.
        /// </summary>
        class KondorProbe : EVBEBEX.Protocols.Kondor.TcpServer
        {
            /// <summary>
            /// Exposes the SocketServer's connection list so a test can look up a client's remote
            /// address by its SocketID.
            /// </summary>
            public List<SocketValue> Connections => SocketServer.ConnectionList;

            /// <summary>
            /// The empty setter keeps the interval at 1 whatever the base class assigns.
            /// </summary>
            public override int HeartbeatInterval { get => 1; set { } }
        }

        [Fact]
        public void ServerListensTalksToItsClientKicksItAndStops()
        {
            var server = new KondorProbe();
            var status = new Inbox<ServerStatus>();
            var connected = new Inbox<IntPtr>();
            var disconnected = new Inbox<IntPtr>();
            var stream = new Inbox<DataStreamArgs>();
            server.ServerStatus += (s, e) => status.Add(e);
            server.ClientConnected += (s, id) => connected.Add(id);
            server.ClientDisconnected += (s, id) => disconnected.Add(id);
            server.DataStream += (s, e) => stream.Add(e);
            var port = Loopback.FreePort();

            server.Start(port);
            Assert.Equal(ServerStatus.Listen, status.Next());
            using (var peer = new TcpClient("127.0.0.1", port))
            {
                var id = connected.Next();
                Assert.Equal(1, server.ClientsCount);
                // The IntPtr passed to ClientConnected is the same SocketID stored in the
                // connection list.
                Assert.Equal("127.0.0.1", server.Connections.Single(c => c.SocketID == id).RemoteIP);

                server.Send(id, new byte[] { 1, 2, 3 });
                Assert.Equal(new byte[] { 1, 2, 3 }, Loopback.ReadUntil(peer, 3));
                // Sending is also reported as a Write on DataStream, carrying the bytes that went
                // out.
                var write = stream.Next();
                Assert.Equal(DataStreamType.Write, write.StreamType);
                Assert.Equal(new byte[] { 1, 2, 3 }, write.Data);

                // Kick raises ClientDisconnected with the same id and drops ClientsCount back to
                // 0.
                server.Kick(id);
                Assert.Equal(id, disconnected.Next());
                Assert.Equal(0, server.ClientsCount);
            }
            server.Stop();
            Assert.Equal(ServerStatus.Stop, status.Next());
        }

        [Fact]
        public void PortInUseGivesAnErrorAndTheWatchdogListensOnceItIsFree()
        {
            // Binding on IPAddress.Any holds the port on every interface, so the server's Start on
            // that port fails.
            var blocker = new TcpListener(IPAddress.Any, 0);
            blocker.Start();
            var server = new EVBEBEX.Protocols.Kondor.TcpServer();
            var status = new Inbox<ServerStatus>();
            var errors = new Inbox<DataErrorArgs>();
            server.ServerStatus += (s, e) => status.Add(e);
            server.ErrorMessage += (s, e) => errors.Add(e);

            server.Start(Loopback.Port(blocker));
            Assert.NotEmpty(errors.Next().Message);
            // The error message is raised first and the Error status after it.
            Assert.Equal(ServerStatus.Error, status.Next());
            Assert.False(server.IsListening);

            blocker.Stop();
            // Up to 10 seconds are allowed for the watchdog's retry to find the port free and
            // raise Listen.
            Assert.Equal(ServerStatus.Listen, status.Next(10));
            Assert.True(server.IsListening);
            server.Stop();
        }

        [Fact]
        public void KondorReportsWhatItReadsAndBeatsWithAHash()
        {
            var server = new KondorProbe();
            var stream = new Inbox<DataStreamArgs>();
            server.DataStream += (s, e) => stream.Add(e);
            var port = Loopback.FreePort();
            server.Start(port);
            using (var peer = new TcpClient("127.0.0.1", port))
            {
                Loopback.Write(peer, "ping");
                // Incoming bytes are reported on DataStream as text.
                Assert.Equal("ping", stream.Next().DataString);

                // Because the result must equal the single byte 0x23, the heartbeat has to be the
                // first thing the server writes to this client.
                Assert.Equal(new byte[] { 0x23 }, Loopback.ReadUntil(peer, 0x23));
            }
            server.Stop();
        }
    }
}
