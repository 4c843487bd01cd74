/*
 * Wraps a socket-library TCP listener in an abstract protocol server that derived classes
 * specialize. The constructors create the listener, a 5-second watchdog timer and a heartbeat
 * timer, and InitializeEvents routes listener callbacks to handlers that track listening state,
 * drop sessions on disconnect and report raw traffic. Start and Stop share one lock and turn the
 * listener and both timers on or off. While ServerStart is true, the watchdog restarts a listener
 * that has stopped. Public events are raised on thread-pool tasks through the Call* helpers, so
 * subscribers run off the socket thread with no guaranteed order between calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using CYSANIX.Sockets;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Tcp;
using CYSANIX.Sockets.Value;
using EVBEBEX.Protocols.Arguments;
using EVBEBEX.Protocols.Interfaces;
using Timer = System.Timers.Timer;

namespace EVBEBEX.Protocols.BaseClasses;

public abstract class MainTcpServer : IProtocol, ISettingTcpServer
{
	private ConnectionStatusHandler clientConnected;

	private ConnectionStatusHandler clientDisconnected;

	private ReceiveEventHadler receiveData;

	private ReceiveEventHadler receiveDataDouble;

	private ServerStatusHandler serverStatus;

	private CommandStatusHadler statusData;

	private EventHandler<DataErrorArgs> errorMessage;

	private EventHandler<DataStreamArgs> dataStream;

	private int filterTimeout;

	private int serverPort;

	/// <summary>
	/// Records that the caller asked the server to run, whether or not the listener is up. The
	/// watchdog reads it from a timer thread, which is why it is volatile.
	/// </summary>
	protected volatile bool ServerStart;

	/// <summary>
	/// Mirrors the listener's own Listen/Stop reports and is set only in SocketServer_ServerStatus.
	/// </summary>
	protected volatile bool ServerListening;

	/// <summary>
	/// Counter written only by derived classes through the protected setter. Start() and Stop()
	/// reset it to zero.
	/// </summary>
	private int receivePacket;

	private bool filterOnlyMain;

	private bool numberIsHex;

	private int heartbeatInterval;

	private SessionManager sessionsManager;

	private FilterProcessor repeatFilter;

	private int tag;

	protected TcpServer SocketServer;

	protected Timer WatchTimer;

	private Timer heartbeatTimer;

	/// <summary>
	/// Lock that makes Start, Start(int) and Stop run one at a time, including the watchdog's
	/// restart call from its timer thread.
	/// </summary>
	private object syncRoot;

	public event ConnectionStatusHandler ClientConnected
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		add
		{
			// Lock-free add: read the delegate, build the combined list, and publish it only if
			// the field still holds the value that was read. Otherwise retry with the newer value,
			// so concurrent subscribers are never lost.
			ConnectionStatusHandler connectionStatusHandler = clientConnected;
			ConnectionStatusHandler prev;
			do
			{
				prev = connectionStatusHandler;
				ConnectionStatusHandler value2 = (ConnectionStatusHandler)Delegate.Combine(prev, value);
				connectionStatusHandler = Interlocked.CompareExchange(ref clientConnected, value2, prev);
			}
			while ((object)connectionStatusHandler != prev);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		remove
		{
			// Same compare-and-swap loop for removal. Removing a handler that was never added
			// leaves the list unchanged.
			ConnectionStatusHandler connectionStatusHandler = clientConnected;
			ConnectionStatusHandler prev;
			do
			{
				prev = connectionStatusHandler;
				ConnectionStatusHandler value2 = (ConnectionStatusHandler)Delegate.Remove(prev, value);
				connectionStatusHandler = Interlocked.CompareExchange(ref clientConnected, value2, prev);
			}
			while ((object)connectionStatusHandler != prev);
		}
	}

	public event ConnectionStatusHandler ClientDisconnected
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		add
		{
			// Raised through CallClientDisonnected after the session for that socket has been
			// removed.
			ConnectionStatusHandler connectionStatusHandler = clientDisconnected;
			ConnectionStatusHandler prev;
			do
			{
				prev = connectionStatusHandler;
				ConnectionStatusHandler value2 = (ConnectionStatusHandler)Delegate.Combine(prev, value);
				connectionStatusHandler = Interlocked.CompareExchange(ref clientDisconnected, value2, prev);
			}
			while ((object)connectionStatusHandler != prev);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		remove
		{
			ConnectionStatusHandler connectionStatusHandler = clientDisconnected;
			ConnectionStatusHandler prev;
			do
			{
				prev = connectionStatusHandler;
				ConnectionStatusHandler value2 = (ConnectionStatusHandler)Delegate.Remove(prev, value);
				connectionStatusHandler = Interlocked.CompareExchange(ref clientDisconnected, value2, prev);
			}
			while ((object)connectionStatusHandler != prev);
		}
	}

	public event ReceiveEventHadler ReceiveData
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		add
		{
			// Raised only when a derived class calls CallReceiveData. This base class never raises
			// it on its own.
			ReceiveEventHadler receiveEventHadler = receiveData;
			ReceiveEventHadler prev;
			do
			{
				prev = receiveEventHadler;
				ReceiveEventHadler value2 = (ReceiveEventHadler)Delegate.Combine(prev, value);
				receiveEventHadler = Interlocked.CompareExchange(ref receiveData, value2, prev);
			}
			while ((object)receiveEventHadler != prev);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		remove
		{
			ReceiveEventHadler receiveEventHadler = receiveData;
			ReceiveEventHadler prev;
			do
			{
				prev = receiveEventHadler;
				ReceiveEventHadler value2 = (ReceiveEventHadler)Delegate.Remove(prev, value);
				receiveEventHadler = Interlocked.CompareExchange(ref receiveData, value2, prev);
			}
			while ((object)receiveEventHadler != prev);
		}
	}

	public event ReceiveEventHadler ReceiveDataDouble
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		add
		{
			// Raised only through CallReceiveDataDouble from a derived class.
			ReceiveEventHadler receiveEventHadler = receiveDataDouble;
			ReceiveEventHadler prev;
			do
			{
				prev = receiveEventHadler;
				ReceiveEventHadler value2 = (ReceiveEventHadler)Delegate.Combine(prev, value);
				receiveEventHadler = Interlocked.CompareExchange(ref receiveDataDouble, value2, prev);
			}
			while ((object)receiveEventHadler != prev);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		remove
		{
			ReceiveEventHadler receiveEventHadler = receiveDataDouble;
			ReceiveEventHadler prev;
			do
			{
				prev = receiveEventHadler;
				ReceiveEventHadler value2 = (ReceiveEventHadler)Delegate.Remove(prev, value);
				receiveEventHadler = Interlocked.CompareExchange(ref receiveDataDouble, value2, prev);
			}
			while ((object)receiveEventHadler != prev);
		}
	}

	public event ServerStatusHandler ServerStatus
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		add
		{
			// Normally raised on a task by CallServerStatus. The error path in
			// SocketServer_ServerErrors invokes it directly on the calling thread instead.
			ServerStatusHandler serverStatusHandler = serverStatus;
			ServerStatusHandler prev;
			do
			{
				prev = serverStatusHandler;
				ServerStatusHandler value2 = (ServerStatusHandler)Delegate.Combine(prev, value);
				serverStatusHandler = Interlocked.CompareExchange(ref serverStatus, value2, prev);
			}
			while ((object)serverStatusHandler != prev);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		remove
		{
			ServerStatusHandler serverStatusHandler = serverStatus;
			ServerStatusHandler prev;
			do
			{
				prev = serverStatusHandler;
				ServerStatusHandler value2 = (ServerStatusHandler)Delegate.Remove(prev, value);
				serverStatusHandler = Interlocked.CompareExchange(ref serverStatus, value2, prev);
			}
			while ((object)serverStatusHandler != prev);
		}
	}

	public event CommandStatusHadler StatusData
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		add
		{
			// Raised only through CallStatusData from a derived class.
			CommandStatusHadler commandStatusHadler = statusData;
			CommandStatusHadler prev;
			do
			{
				prev = commandStatusHadler;
				CommandStatusHadler value2 = (CommandStatusHadler)Delegate.Combine(prev, value);
				commandStatusHadler = Interlocked.CompareExchange(ref statusData, value2, prev);
			}
			while ((object)commandStatusHadler != prev);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		remove
		{
			CommandStatusHadler commandStatusHadler = statusData;
			CommandStatusHadler prev;
			do
			{
				prev = commandStatusHadler;
				CommandStatusHadler value2 = (CommandStatusHadler)Delegate.Remove(prev, value);
				commandStatusHadler = Interlocked.CompareExchange(ref statusData, value2, prev);
			}
			while ((object)commandStatusHadler != prev);
		}
	}

	public event EventHandler<DataErrorArgs> ErrorMessage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		add
		{
			// Receives the error text built in SocketServer_ServerErrors, or anything a derived
			// class passes to CallErrorMessage.
			EventHandler<DataErrorArgs> eventHandler = errorMessage;
			EventHandler<DataErrorArgs> prev;
			do
			{
				prev = eventHandler;
				EventHandler<DataErrorArgs> value2 = (EventHandler<DataErrorArgs>)Delegate.Combine(prev, value);
				eventHandler = Interlocked.CompareExchange(ref errorMessage, value2, prev);
			}
			while ((object)eventHandler != prev);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		remove
		{
			EventHandler<DataErrorArgs> eventHandler = errorMessage;
			EventHandler<DataErrorArgs> prev;
			do
			{
				prev = eventHandler;
				EventHandler<DataErrorArgs> value2 = (EventHandler<DataErrorArgs>)Delegate.Remove(prev, value);
				eventHandler = Interlocked.CompareExchange(ref errorMessage, value2, prev);
			}
			while ((object)eventHandler != prev);
		}
	}

	public event EventHandler<DataStreamArgs> DataStream
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		add
		{
			// Reports raw bytes in both directions: Read for every message the listener receives,
			// and Write for every Send, heartbeats included.
			EventHandler<DataStreamArgs> eventHandler = dataStream;
			EventHandler<DataStreamArgs> prev;
			do
			{
				prev = eventHandler;
				EventHandler<DataStreamArgs> value2 = (EventHandler<DataStreamArgs>)Delegate.Combine(prev, value);
				eventHandler = Interlocked.CompareExchange(ref dataStream, value2, prev);
			}
			while ((object)eventHandler != prev);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		remove
		{
			EventHandler<DataStreamArgs> eventHandler = dataStream;
			EventHandler<DataStreamArgs> prev;
			do
			{
				prev = eventHandler;
				EventHandler<DataStreamArgs> value2 = (EventHandler<DataStreamArgs>)Delegate.Remove(prev, value);
				eventHandler = Interlocked.CompareExchange(ref dataStream, value2, prev);
			}
			while ((object)eventHandler != prev);
		}
	}

	public int ClientsCount
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// Passes straight through to the listener's own count, so it reflects the listener's
			// bookkeeping rather than SessionsManager.
			return SocketServer.ClientCount;
		}
	}

	public virtual bool CommandsArm
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// Defaults to false. Only derived protocols that override it report support.
			return false;
		}
	}

	public virtual bool CommandsOuts
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return false;
		}
	}

	public virtual int FilterTimeout
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return filterTimeout;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			filterTimeout = value;
		}
	}

	public virtual int ServerPort
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return serverPort;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			serverPort = value;
		}
	}

	public bool IsServerStart
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ServerStart;
		}
	}

	public bool IsListening
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ServerListening;
		}
	}

	public int ReceivePacket
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return receivePacket;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected set
		{
			receivePacket = value;
		}
	}

	public virtual ProtocolType DataType
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// None unless a derived protocol overrides it.
			return ProtocolType.None;
		}
	}

	public ConnectionType SettingType
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// Fixed for this base class and not virtual, so every derived server reports
			// TcpServer.
			return ConnectionType.TcpServer;
		}
	}

	public virtual bool FilterOnlyMain
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return filterOnlyMain;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			filterOnlyMain = value;
		}
	}

	public virtual bool NumberIsHEX
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return numberIsHex;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			numberIsHex = value;
		}
	}

	public virtual int HeartbeatInterval
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// In seconds: InitializeEvents multiplies it by 1000 for the timer. The default of 30
			// gives a 30000 ms heartbeat period.
			return heartbeatInterval;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			heartbeatInterval = value;
		}
	}

	public SessionManager SessionsManager
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return sessionsManager;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private set
		{
			sessionsManager = value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	internal FilterProcessor GetRepeatFilter()
	{
		// Exposed through methods rather than a property. Start, Start(int) and Stop each clear
		// this filter.
		return repeatFilter;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	internal void SetRepeatFilter(FilterProcessor value)
	{
		repeatFilter = value;
	}

	public int Tag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			tag = value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public MainTcpServer()
	{
		// Both constructors set the same defaults. InitializeEvents runs last because it needs the
		// timers and the listener created above.
		filterTimeout = 3;
		serverPort = 15000;
		filterOnlyMain = true;
		heartbeatInterval = 30;
		sessionsManager = new SessionManager();
		repeatFilter = new FilterProcessor();
		tag = -1;
		// The listener comes from the library factory and is created unstarted. Nothing listens
		// until Start is called.
		SocketServer = SocketsFactory.TcpServer();
		WatchTimer = new Timer();
		heartbeatTimer = new Timer();
		syncRoot = new object();
		InitializeEvents();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public MainTcpServer(int port)
	{
		filterTimeout = 3;
		serverPort = 15000;
		filterOnlyMain = true;
		heartbeatInterval = 30;
		sessionsManager = new SessionManager();
		repeatFilter = new FilterProcessor();
		tag = -1;
		SocketServer = SocketsFactory.TcpServer();
		WatchTimer = new Timer();
		heartbeatTimer = new Timer();
		syncRoot = new object();
		// Assigned through the virtual ServerPort setter, so a derived override of it runs here,
		// before the derived constructor body has executed.
		ServerPort = port;
		InitializeEvents();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void InitializeEvents()
	{
		// The watchdog checks every 5000 ms. Both timers stay disabled until Start enables them.
		WatchTimer.Interval = 5000.0;
		WatchTimer.Enabled = false;
		WatchTimer.Elapsed += WatchTimer_Elapsed;
		// The period is computed once from HeartbeatInterval at construction. Assigning
		// HeartbeatInterval later does not change this timer.
		heartbeatTimer.Interval = HeartbeatInterval * 1000.0;
		heartbeatTimer.Enabled = false;
		heartbeatTimer.Elapsed += HeartbeatTimer_Elapsed;
		// Each listener callback goes to a protected internal virtual handler, so derived
		// protocols can override how traffic and connection changes are handled.
		SocketServer.ListenerStatus += SocketServer_ServerStatus;
		SocketServer.ServerErrors += SocketServer_ServerErrors;
		SocketServer.ClientConnect += SocketServer_OpenClientConnection;
		SocketServer.ClientDisconnect += SocketServer_CloseClientConnection;
		SocketServer.ReceiveMessage += SocketServer_ReceiveMessage;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected void CallClientConnected(nint socket_id)
	{
		// StartNew returns at once without waiting for subscribers. A handler exception stays
		// inside that task and does not reach the socket callback that called this method.
		Task.Factory.StartNew(delegate
		{
			// Reading the field into a local means the null check and the invoke use the same
			// delegate list, even if another thread unsubscribes in between.
			ConnectionStatusHandler connectionStatusHandler = clientConnected;
			if (connectionStatusHandler != null)
			{
				connectionStatusHandler(this, socket_id);
			}
		});
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected void CallClientDisonnected(nint socket_id)
	{
		Task.Factory.StartNew(delegate
		{
			ConnectionStatusHandler connectionStatusHandler = clientDisconnected;
			if (connectionStatusHandler != null)
			{
				connectionStatusHandler(this, socket_id);
			}
		});
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected void CallReceiveData(ItemMainPacket packet)
	{
		Task.Factory.StartNew(delegate
		{
			ReceiveEventHadler receiveEventHadler = receiveData;
			if (receiveEventHadler != null)
			{
				receiveEventHadler(this, packet);
			}
		});
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected void CallReceiveDataDouble(ItemMainPacket packet)
	{
		Task.Factory.StartNew(delegate
		{
			ReceiveEventHadler receiveEventHadler = receiveDataDouble;
			if (receiveEventHadler != null)
			{
				receiveEventHadler(this, packet);
			}
		});
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected void CallServerStatus(EVBEBEX.Protocols.ServerStatus status)
	{
		Task.Factory.StartNew(delegate
		{
			ServerStatusHandler serverStatusHandler = serverStatus;
			if (serverStatusHandler != null)
			{
				serverStatusHandler(this, status);
			}
		});
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected void CallStatusData(ItemAnswerPacket packet)
	{
		Task.Factory.StartNew(delegate
		{
			CommandStatusHadler commandStatusHadler = statusData;
			if (commandStatusHadler != null)
			{
				commandStatusHadler(this, packet);
			}
		});
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected void CallErrorMessage(DataErrorArgs value)
	{
		Task.Factory.StartNew(delegate
		{
			// The null-conditional invoke reads the field only once, giving the same snapshot
			// guarantee as the explicit copies above.
			errorMessage?.Invoke(this, value);
		});
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected void CallDataStream(DataStreamArgs value)
	{
		Task.Factory.StartNew(delegate
		{
			dataStream?.Invoke(this, value);
		});
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void WatchTimer_Elapsed(object e, ElapsedEventArgs o)
	{
		// Restarts only when the caller still wants the server running and the listener is down.
		// Start(ServerPort) reuses the current port and takes the same lock as Start and Stop.
		if (ServerStart && !SocketServer.IsListen)
		{
			Start(ServerPort);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void HeartbeatTimer_Elapsed(object e, ElapsedEventArgs o)
	{
		// Each tick sends a one-byte zero payload to every connected client through SendHeartbeat.
		SendHeartbeat(new byte[1]);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual void SocketServer_CloseClientConnection(object sender, ClientConnectionArgs e)
	{
		// The session is removed before the disconnected event is queued, so subscribers never
		// find the closed socket in SessionsManager. Overrides must keep both steps.
		SessionsManager.RemoveSocket(e.ClientID);
		CallClientDisonnected(e.ClientID);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual void SocketServer_OpenClientConnection(object sender, ClientConnectionArgs e)
	{
		CallClientConnected(e.ClientID);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual void SocketServer_ServerErrors(object sender, ErrorServerArgs e)
	{
		ServerErrorType type = e.Type;
		// The message joins the error type name, string-table entry 1154 and the library's message
		// text.
		CallErrorMessage(new DataErrorArgs(type.ToString() + Resources.StringTable.GetString(1154) + e.Message));
		// Only these two error types also signal ServerStatus.Error, and they do so synchronously.
		// Every error type still produces an ErrorMessage.
		if (type == ServerErrorType.Colletion || type == ServerErrorType.ClientCount)
		{
			ServerStatusHandler handler = serverStatus;
			if (handler != null)
			{
				handler(this, EVBEBEX.Protocols.ServerStatus.Error);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual void SocketServer_ServerStatus(object sender, CYSANIX.Sockets.ServerStatus e)
	{
		// Listener statuses other than Listen and Stop are ignored and leave ServerListening
		// unchanged.
		if (e == CYSANIX.Sockets.ServerStatus.Listen)
		{
			ServerListening = true;
			CallServerStatus(EVBEBEX.Protocols.ServerStatus.Listen);
		}
		else if (e == CYSANIX.Sockets.ServerStatus.Stop)
		{
			ServerListening = false;
			CallServerStatus(EVBEBEX.Protocols.ServerStatus.Stop);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual void SocketServer_ReceiveMessage(object sender, ReceiveServerArgs e)
	{
		// The base class only reports the bytes. Parsing into packets is left to derived
		// overrides.
		CallDataStream(new DataStreamArgs(e.MessageBytes, DataStreamType.Read));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Kick(nint socket_id)
	{
		SocketServer.Kick(socket_id);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Send(nint socket_id, byte[] data)
	{
		// The Write record is raised before the bytes go to the listener, so observers see the
		// data even if the send then fails.
		CallDataStream(new DataStreamArgs(data, DataStreamType.Write));
		SocketServer.Send(socket_id, data);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		lock (syncRoot)
		{
			// A running listener is stopped first. The watchdog is switched off during that stop
			// so it cannot see the listener down and try to restart it in the middle.
			if (SocketServer.IsListen)
			{
				WatchTimer.Enabled = false;
				SocketServer.Stop();
			}
			GetRepeatFilter().Clear();
			ReceivePacket = 0;
			// ServerStart is set before the watchdog is enabled, so the first tick already sees
			// that the server should run and can recover a failed Start below.
			ServerStart = true;
			WatchTimer.Enabled = true;
			heartbeatTimer.Enabled = true;
			SocketServer.Start(ServerPort);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start(int port)
	{
		lock (syncRoot)
		{
			// A port of zero or below keeps the current ServerPort. For example, Start(0) on a
			// default server listens on 15000.
			if (port > 0)
			{
				ServerPort = port;
			}
			if (SocketServer.IsListen)
			{
				WatchTimer.Enabled = false;
				SocketServer.Stop();
			}
			GetRepeatFilter().Clear();
			ServerStart = true;
			WatchTimer.Enabled = true;
			heartbeatTimer.Enabled = true;
			SocketServer.Start(ServerPort);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Stop()
	{
		lock (syncRoot)
		{
			// ServerStart is cleared first, so a watchdog tick that runs after the lock is
			// released will not restart the listener.
			ServerStart = false;
			WatchTimer.Enabled = false;
			heartbeatTimer.Enabled = false;
			SocketServer.Stop();
			GetRepeatFilter().Clear();
			ReceivePacket = 0;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual void SendHeartbeat(byte[] data)
	{
		// The connection list is copied to an array, so clients that connect or disconnect during
		// the loop do not affect the iteration.
		SocketValue[] clients = SocketServer.ConnectionList.ToArray();
		int i = 0;
		while (i < clients.Length)
		{
			SocketValue socketValue = clients[i];
			// Going through Send raises one DataStream Write per client. A derived override can
			// replace this method to change the heartbeat payload or its targets.
			Send(socketValue.SocketID, data);
			i++;
		}
	}
}
