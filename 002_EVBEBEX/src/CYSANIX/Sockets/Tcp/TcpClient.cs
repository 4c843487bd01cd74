using System;
using System.Net.Sockets;
using CYSANIX.Sockets.Arguments;

namespace CYSANIX.Sockets.Tcp
{
    /// <summary>
    /// Asynchronous TCP client: one connection at a time, received bytes and state changes raised
    /// as events on the socket threads.
    /// </summary>
    public class TcpClient
    {
        public event EventHandler<ReceiveClientArgs> ReceiveMessage;

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        public event EventHandler<ErrorClientArgs> ClientErrors;

        readonly object sync = new object();

        Socket socket;

        public bool IsConnected
        {
            get
            {
                lock (sync)
                    return socket != null;
            }
        }

        /// <summary>
        /// Connects, replacing any earlier connection; a failure gives ClientErrors.
        /// </summary>
        public void Connect(string host, int port)
        {
            var connecting = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                connecting.Connect(host, port);
            }
            catch (Exception e)
            {
                connecting.Close();
                ClientErrors?.Invoke(this, new ErrorClientArgs(ClientErrorType.Connect, e.Message));
                return;
            }
            Disconnect();
            lock (sync)
                socket = connecting;
            Connected?.Invoke(this, EventArgs.Empty);
            ReceiveLoop(connecting);
        }

        /// <summary>
        /// Closes the connection; Disconnected follows when there was one.
        /// </summary>
        public void Disconnect()
        {
            Close(null);
        }

        public void Send(byte[] data)
        {
            Socket current;
            lock (sync)
                current = socket;
            if (current == null)
            {
                ClientErrors?.Invoke(this, new ErrorClientArgs(ClientErrorType.Send, "Not connected."));
                return;
            }
            try
            {
                lock (current)
                    current.Send(data);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                ClientErrors?.Invoke(this, new ErrorClientArgs(ClientErrorType.Send, e.Message));
                Close(current);
            }
        }

        /// <summary>
        /// Closes the current connection, or only the given one when it is still current.
        /// </summary>
        void Close(Socket expected)
        {
            Socket closed;
            lock (sync)
            {
                closed = socket;
                if (closed == null || expected != null && expected != closed)
                    return;
                socket = null;
            }
            closed.Close();
            Disconnected?.Invoke(this, EventArgs.Empty);
        }

        async void ReceiveLoop(Socket connected)
        {
            await SocketReader.ReadUntilClosed(connected, bytes => ReceiveMessage?.Invoke(this, new ReceiveClientArgs(bytes))).ConfigureAwait(false);
            Close(connected);
        }
    }
}
