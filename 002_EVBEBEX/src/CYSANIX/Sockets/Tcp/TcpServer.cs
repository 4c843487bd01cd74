using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Value;

namespace CYSANIX.Sockets.Tcp
{
    /// <summary>
    /// Asynchronous TCP server: one listener and many clients, each known by an id of its own.
    /// Events are raised on the socket threads.
    /// </summary>
    public class TcpServer
    {
        public event EventHandler<ServerStatus> ListenerStatus;

        public event EventHandler<ErrorServerArgs> ServerErrors;

        public event EventHandler<ClientConnectionArgs> ClientConnect;

        public event EventHandler<ClientConnectionArgs> ClientDisconnect;

        public event EventHandler<ReceiveServerArgs> ReceiveMessage;

        readonly object sync = new object();

        /// <summary>
        /// The connected clients, in the order they connected.
        /// </summary>
        readonly List<(SocketValue Value, Socket Socket)> clients = new List<(SocketValue, Socket)>();

        TcpListener listener;

        long lastId;

        public bool IsListen
        {
            get
            {
                lock (sync)
                    return listener != null;
            }
        }

        public int ClientCount
        {
            get
            {
                lock (sync)
                    return clients.Count;
            }
        }

        /// <summary>
        /// A copy of the connected clients, in the order they connected.
        /// </summary>
        public List<SocketValue> ConnectionList
        {
            get
            {
                lock (sync)
                    return clients.Select(c => c.Value).ToList();
            }
        }

        /// <summary>
        /// Listens on every address at port; a port that cannot be bound gives ServerErrors.
        /// </summary>
        public void Start(int port)
        {
            var started = new TcpListener(IPAddress.Any, port);
            try
            {
                started.Start();
            }
            catch (SocketException e)
            {
                ServerErrors?.Invoke(this, new ErrorServerArgs(ServerErrorType.Colletion, e.Message));
                return;
            }
            lock (sync)
                listener = started;
            ListenerStatus?.Invoke(this, ServerStatus.Listen);
            AcceptLoop(started);
        }

        /// <summary>
        /// Closes the listener and every client connection.
        /// </summary>
        public void Stop()
        {
            TcpListener stopped;
            lock (sync)
            {
                stopped = listener;
                listener = null;
            }
            stopped?.Stop();
            foreach (var connection in ConnectionList)
                Kick(connection.SocketID);
            if (stopped != null)
                ListenerStatus?.Invoke(this, ServerStatus.Stop);
        }

        /// <summary>
        /// Sends to one client; a client that cannot be written to is disconnected.
        /// </summary>
        public void Send(IntPtr id, byte[] data)
        {
            Socket socket;
            lock (sync)
                socket = clients.Find(c => c.Value.SocketID == id).Socket;
            if (socket == null)
                return;
            try
            {
                lock (socket)
                    socket.Send(data);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                Kick(id);
            }
        }

        /// <summary>
        /// Closes one client's connection.
        /// </summary>
        public void Kick(IntPtr id)
        {
            Socket socket;
            lock (sync)
            {
                var index = clients.FindIndex(c => c.Value.SocketID == id);
                if (index < 0)
                    return;
                socket = clients[index].Socket;
                clients.RemoveAt(index);
            }
            socket.Close();
            ClientDisconnect?.Invoke(this, new ClientConnectionArgs(id));
        }

        async void AcceptLoop(TcpListener owner)
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = await owner.AcceptSocketAsync().ConfigureAwait(false);
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    // After Stop this listener is no longer the server's (a stopped listener refuses
                    // to accept); otherwise it failed.
                    lock (sync)
                    {
                        if (listener != owner)
                            return;
                        listener = null;
                    }
                    owner.Stop();
                    ServerErrors?.Invoke(this, new ErrorServerArgs(ServerErrorType.Colletion, e.Message));
                    ListenerStatus?.Invoke(this, ServerStatus.Stop);
                    return;
                }
                string ip;
                try
                {
                    ip = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
                }
                catch (SocketException)
                {
                    // The client left before it could be listed.
                    socket.Close();
                    continue;
                }
                var id = new IntPtr(Interlocked.Increment(ref lastId));
                lock (sync)
                    clients.Add((new SocketValue(id, ip), socket));
                ClientConnect?.Invoke(this, new ClientConnectionArgs(id));
                ReceiveLoop(id, socket);
            }
        }

        async void ReceiveLoop(IntPtr id, Socket socket)
        {
            await SocketReader.ReadUntilClosed(socket, bytes => ReceiveMessage?.Invoke(this, new ReceiveServerArgs(id, bytes))).ConfigureAwait(false);
            Kick(id);
        }
    }
}
