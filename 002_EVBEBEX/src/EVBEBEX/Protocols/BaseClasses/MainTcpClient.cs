using EVBEBEX.Protocols.Arguments;
using EVBEBEX.Protocols.Interfaces;
using System;
using System.Threading.Tasks;
using System.Timers;
using CYSANIX.Sockets;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Tcp;

namespace EVBEBEX.Protocols.BaseClasses
{
    /// <summary>
    /// Represents a asynchronous TCPclient
    /// </summary>
    public abstract class MainTcpClient : IProtocolClient, ISettingTcpClient
    {
        /// <summary>
        /// Notifies of changes in status of the client.
        /// </summary>
        public event ClientStatusHandler ClientStatus;

        /// <summary>
        /// Notifies of changes in status of send a message.
        /// </summary>
        public event SendStatusHadler SendStatus;

        /// <summary>
        /// Occurs when an exception is thrown out.
        /// </summary>
        public event EventHandler<DataErrorArgs> ErrorMessage;

        /// <summary>
        /// Occurs when the flow of data between the client and the server.
        /// </summary>
        public event EventHandler<DataStreamArgs> DataStream;

        /// <summary>
        /// Data type form package.
        /// </summary>
        public virtual ProtocolType DataType => ProtocolType.None;

        /// <summary>
        /// Setting Connection
        /// </summary>
        public ConnectionType SettingType => ConnectionType.TcpClient;

        /// <summary>
        /// Gets or sets a flag Ao return to connect after a disconnection.
        /// </summary>
        public bool AlwaysConnected { get; set; }

        /// <summary>
        /// Gets the number of the files that are currently being send.
        /// </summary>
        public int SendingPacket { get; set; }

        /// <summary>
        /// A value stored in this property are not used as internal.
        /// </summary>
        public int Tag { get; set; }

        /// <summary>
        /// Gets or sets host address of the server to connect.
        /// </summary>
        public string ServerHost { get; set; }

        /// <summary>
        /// Gets or sets the port number of the server to connect.
        /// </summary>
        public int ServerPort { get; set; }

        /// <summary>
        /// Gets the client work status.
        /// </summary>
        public bool IsClientStart => ClientStart;

        /// <summary>
        /// Gets client connection status to the server.
        /// </summary>
        public bool IsClientConnected => ClientConnected;
        /// <summary>
        /// Interval of heartbeat
        /// </summary>
        public virtual int HeartbeatInterval { get; set; } = 30;

        /// <summary>
        /// Set working status of client and connection to server.
        /// </summary>
        protected volatile bool ClientStart;

        /// <summary>
        /// Set connection status to server.
        /// </summary>
        protected volatile bool ClientConnected;

        /// <summary>
        /// Instance client Tcp
        /// </summary>
        protected TcpClient SocketClient;

        /// <summary>
        /// Object to watch connection status
        /// </summary>
        protected Timer WatchTimer;

        /// <summary>
        /// Object to sending heartbeat
        /// </summary>
        private Timer timerHeartBeat;

        /// <summary>
        /// Class to publishing messages
        /// </summary>
        internal PacketQueue packetQueue;

        /// <summary>
        /// object to lock
        /// </summary>
        private readonly object Sync = new object();

        /// <summary>
        /// Initialization of the object client TCP.
        /// </summary>
        internal MainTcpClient()
        {
            AlwaysConnected = true;
            // Tag is never read by this class. -1 is only its initial value.
            Tag = -1;
            ServerHost = "127.0.0.1";
            ServerPort = 3000;
            SocketClient = new TcpClient();
            WatchTimer = new Timer();
            timerHeartBeat = new Timer();
            packetQueue = new PacketQueue();

            AssignEvent();
        }

        /// <summary>
        /// Initialization of the object client Tcp and Specifying the host parameters.
        /// </summary>
        /// <param name="host">Host address.</param>
        /// <param name="port">Port number.</param>
        internal MainTcpClient(string host, int port)
        {
            AlwaysConnected = true;
            Tag = -1;
            SocketClient = new TcpClient();
            WatchTimer = new Timer();
            timerHeartBeat = new Timer();
            packetQueue = new PacketQueue();

            ServerHost = host;
            ServerPort = port;

            AssignEvent();
        }

        /// <summary>
        /// assigns work to events
        /// </summary>
        private void AssignEvent()
        {
            // The watch timer ticks every 5000 ms. Each tick either reconnects or sends at most
            // one queued packet, so the queue drains at one packet per 5 seconds unless a derived
            // class sends sooner.
            WatchTimer.Interval = 5000;
            WatchTimer.Enabled = false;
            // HeartbeatInterval is in seconds and is read only once here, so the default 30 gives
            // a 30000 ms timer. A later change to the property does not retime it, but an override
            // in a derived class is already in effect because this runs from the base constructor.
            timerHeartBeat.Interval = HeartbeatInterval * 1000;
            timerHeartBeat.Enabled = false;

            SocketClient.ReceiveMessage += SocketClient_ReceiveMessage;
            SocketClient.Disconnected += SocketClient_Disconnected;
            SocketClient.Connected += SocketClient_Connected;
            SocketClient.ClientErrors += SocketClient_ClientErrors;

            WatchTimer.Elapsed += WatchTimer_Elapsed;
            timerHeartBeat.Elapsed += TimerHeartBeat_Elapsed;
        }

        protected void CallClientStatus(ClientStatus value)
        {
            // Listeners run on the thread pool, so handlers never block the socket or timer
            // thread. Two notifications raised back to back may still reach listeners in either
            // order.
            Task.Factory.StartNew(() => ClientStatus?.Invoke(this, value));
        }

        /// <summary>
        /// Calling object SendStatus for ended publishing one message.
        /// </summary>
        /// <param name="value">Object message.</param>
        protected void CallSendStatus(ItemMainPacket value)
        {
            Task.Factory.StartNew(() => SendStatus?.Invoke(this, value));
        }

        /// <summary>
        /// Calling object ClientErrors for notification of the exception.
        /// </summary>
        /// <param name="value">Arguments of exception.</param>
        protected void CallErrorMessage(DataErrorArgs value)
        {
            Task.Factory.StartNew(() => ErrorMessage?.Invoke(this, value));
        }

        /// <summary>
        /// Calling object DataStream of each send and receive Package
        /// </summary>
        /// <param name="value">Parameters of arguments.</param>
        protected void CallDataStream(DataStreamArgs value)
        {
            Task.Factory.StartNew(() => DataStream?.Invoke(this, value));
        }

        /// <summary>
        /// Processing timer Heartbeat
        /// </summary>
        private void TimerHeartBeat_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The heartbeat payload is a single zero byte and goes out only when Count returns
            // 0, so queued traffic suppresses it.
            if (packetQueue.Count() == 0)
                SendHeartbeat(new byte[1]);
        }

        /// <summary>
        /// Processing timer verify connection status
        /// </summary>
        private void WatchTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Reconnect only while the client was started and AlwaysConnected is set. After a
            // reconnect attempt this tick does nothing more, because the connection is not up yet.
            if (ClientStart && SocketClient.IsConnected == false && AlwaysConnected)
            {
                Connect();
                return;
            }

            if (!ClientStart)
                return;

            if (SocketClient.IsConnected == false)
                return;

            // Reaching here requires a started and connected client, so queued packets are never
            // handed to SendFromQueue while offline.
            if (packetQueue.CanSendNext())
                SendFromQueue(packetQueue.TakeNext());
        }

        /// <summary>
        /// The event notifies where the client have received data from the server.
        /// </summary>
        /// <param name="sender">Sender object events.</param>
        /// <param name="e">Parameters of arguments.</param>
        protected internal virtual void SocketClient_ReceiveMessage(object sender, ReceiveClientArgs e)
        {
            CallDataStream(new DataStreamArgs(e.MessageBytes, DataStreamType.Read));
        }

        /// <summary>
        /// The event notifies where the client have been disconnected from the server.
        /// </summary>
        /// <param name="sender">Sender object events.</param>
        /// <param name="e">Parameters of arguments.</param>
        protected internal virtual void SocketClient_Disconnected(object sender, EventArgs e)
        {
            // Only the flag and the notification change here. Reconnection is left to the watch
            // timer when AlwaysConnected is set.
            ClientConnected = false;
            CallClientStatus(EVBEBEX.Protocols.ClientStatus.Disconnect);
        }

        /// <summary>
        /// The event notifies where the client have been connected to the server.
        /// </summary>
        /// <param name="sender">Sender object events.</param>
        /// <param name="e">Parameters of arguments.</param>
        protected internal virtual void SocketClient_Connected(object sender, EventArgs e)
        {
            ClientConnected = true;
            CallClientStatus(EVBEBEX.Protocols.ClientStatus.Connect);
        }

        /// <summary>
        /// The event notifies where exception is thrown out in the connection.
        /// </summary>
        /// <param name="sender">Sender object events.</param>
        /// <param name="e">Parameters of arguments.</param>
        protected internal virtual void SocketClient_ClientErrors(object sender, ErrorClientArgs e)
        {
            // Errors are passed on as text in the form "Type - Message". The original exception
            // object is not forwarded.
            CallErrorMessage(new DataErrorArgs(e.Type.ToString() + " - " + e.Message));
        }

        /// <summary>
        /// Connects to server by parameters ServerHost and ServerPort.
        /// </summary>
        public void Connect()
        {
            // Connect and Disconnect share Sync, so start and stop sequences never interleave.
            // Send does not take this lock.
            lock (this.Sync)
            {
                // An existing connection is dropped first. The watch timer is stopped so a tick
                // cannot start its own reconnect in between, and it is re-enabled below.
                if (SocketClient.IsConnected)
                {
                    WatchTimer.Enabled = false;
                    SocketClient.Disconnect();
                }

                // The queue is reset on every connect, so packets queued before it are not sent on
                // the new connection.
                packetQueue.Clear();
                SendingPacket = 0;

                // ClientStart must be true before the watch timer runs, or its first tick would
                // return without reconnecting or sending.
                ClientStart = true;
                WatchTimer.Enabled = true;

                timerHeartBeat.Enabled = true;

                // Connection is reported before the attempt finishes. Connect or Disconnect
                // follows later from the socket events.
                CallClientStatus(EVBEBEX.Protocols.ClientStatus.Connection);

                // The socket connect runs on the thread pool, so this method returns at once and
                // holds the lock only while the attempt is scheduled. A failure arrives through
                // ClientErrors, and the watch timer retries every 5 seconds.
                Task.Factory.StartNew(() => SocketClient.Connect(ServerHost, ServerPort));
            }
        }

        /// <summary>
        /// Connects to server by especial host and port.
        /// </summary>
        /// <param name="host">Host address.</param>
        /// <param name="port">Port number.</param>
        public void Connect(string host, int port)
        {
            lock (this.Sync)
            {
                // The new host and port are kept and are also used by later automatic reconnects.
                ServerHost = host;
                ServerPort = port;

                if (SocketClient.IsConnected)
                {
                    WatchTimer.Enabled = false;
                    SocketClient.Disconnect();
                }

                packetQueue.Clear();
                SendingPacket = 0;

                ClientStart = true;
                WatchTimer.Enabled = true;

                timerHeartBeat.Enabled = true;

                CallClientStatus(EVBEBEX.Protocols.ClientStatus.Connection);

                Task.Factory.StartNew(() => SocketClient.Connect(ServerHost, ServerPort));
            }
        }

        /// <summary>
        /// Disconnects to server by parameters ServerHost and ServerPort.
        /// </summary>
        public void Disconnect()
        {
            lock (Sync)
            {
                // ClientStart is cleared and the timers are stopped before the socket is closed.
                // Otherwise the resulting disconnect could be seen by a watch tick as a drop and
                // trigger a reconnect.
                ClientStart = false;
                WatchTimer.Enabled = false;
                timerHeartBeat.Enabled = false;
                SendingPacket = 0;
                packetQueue.Clear();
                SocketClient.Disconnect();
            }
        }

        /// <summary>
        /// Publishing a message to server.
        /// </summary>
        /// <param name="data">Object data of package.</param>
        public void Send(ItemMainPacket data)
        {
            // The packet is always queued first. It is sent at once only when Get returns
            // null and Count returns 1. Otherwise it waits for a watch timer tick.
            packetQueue.Enqueue(data);
            if (packetQueue.Get() == null && packetQueue.Count() == 1)
                SendFromQueue(packetQueue.TakeNext());
        }

        /// <summary>
        /// Publishing a message to server.
        /// </summary>
        /// <param name="data">Object data of package.</param>
        public void Send(byte[] data)
        {
            // DataStream reports the bytes before the socket send, so listeners see a Write even
            // when the send then fails.
            CallDataStream(new DataStreamArgs(data, DataStreamType.Write));
            SocketClient.Send(data);
        }

        /// <summary>
        /// Sent a message from queue to server.
        /// </summary>
        /// <param name="packet">Object data of package.</param>
        protected internal virtual void SendFromQueue(ItemMainPacket packet)
        {
        }

        /// <summary>
        /// Sent a message with emty data to server.
        /// </summary>
        protected internal virtual void SendHeartbeat(byte[] data)
        {
            // A heartbeat is dropped rather than queued while disconnected. The connection check
            // and the send are not atomic.
            if (this.SocketClient.IsConnected)
                this.Send(data);
        }
    }
}
