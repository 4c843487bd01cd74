using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace EVBEBEX.Tests
{
    /// <summary>
    /// What an event handler received, taken in order with a time limit.
    /// </summary>
    class Inbox<T>
    {
        /// <summary>
        /// BlockingCollection lets handlers raised on other threads add items while the test thread
        /// waits in TryTake.
        /// </summary>
        readonly BlockingCollection<T> items = new BlockingCollection<T>();

        public void Add(T item) => items.Add(item);

        public T Next(int seconds = 5)
        {
            // A timeout fails the test with a message instead of returning a default value.
            Assert.True(items.TryTake(out var item, seconds * 1000), "nothing arrived in time");
            return item;
        }

        public List<T> Next(int count, int seconds)
        {
            var list = new List<T>();
            for (var i = 0; i < count; i++)
                list.Add(Next(seconds));
            return list;
        }

        /// <summary>
        /// True when nothing arrives within the time given. It takes and discards an item if one
        /// does arrive, so use it only where no item is expected.
        /// </summary>
        public bool Quiet(int milliseconds) => !items.TryTake(out _, milliseconds);
    }

    /// <summary>
    /// The far end of a connection on this machine.
    /// </summary>
    static class Loopback
    {
        public static TcpListener Listen()
        {
            // Port 0 makes the system pick a free port; Port reads the number back.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            return listener;
        }

        public static int Port(TcpListener listener) => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>
        /// The port is free only when this returns. Another socket can take it before the caller
        /// binds it.
        /// </summary>
        public static int FreePort()
        {
            var listener = Listen();
            var port = Port(listener);
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Reads until the last byte read is the terminator.
        /// </summary>
        public static List<byte> ReadUntil(TcpClient peer, byte terminator)
        {
            // A 5-second receive timeout makes a stalled peer throw instead of hanging the test.
            peer.ReceiveTimeout = 5000;
            var bytes = new List<byte>();
            do
            {
                var next = peer.GetStream().ReadByte();
                // -1 means the peer closed before the terminator arrived.
                Assert.NotEqual(-1, next);
                bytes.Add((byte)next);
            }
            while (bytes[bytes.Count - 1] != terminator);
            return bytes;
        }

        public static void Write(TcpClient peer, params byte[] bytes) => peer.GetStream().Write(bytes, 0, bytes.Length);

        /// <summary>
        /// ASCII maps characters up to 0x7F to single bytes, so escapes like "\x14" send byte 20.
        /// </summary>
        public static void Write(TcpClient peer, string text) => Write(peer, System.Text.Encoding.ASCII.GetBytes(text));
    }
}
