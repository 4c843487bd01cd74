/*
 * Declares the shared vocabulary of the alarm-receiver protocol layer: enums for connection kind,
 * protocol, statuses and command answers; event delegate signatures; and contracts for protocols,
 * transports and commands. IProtocol describes the receiving side and IProtocolClient the sending
 * side. The transport contracts (TCP server, TCP client, COM port) are separate from both, so an
 * implementing type can pair one protocol contract with one transport contract. Command support is
 * split into ICommandArm and ICommandOut.
 */
namespace EVBEBEX.Protocols
{
    public enum ConnectionType
    {
        None,
        TcpServer,
        TcpClient,
        COM
    }

    public enum DataStreamType
    {
        /// <summary>
        /// Read and Write have explicit values 0 and 1, so their integer values stay fixed if
        /// members are reordered.
        /// </summary>
        Read = 0,
        Write = 1,
    }

    public enum ProtocolType
    {
        None,
        Surgard,
        Ademco685,
        CerberIP,
        OkoUkr,
        Almaz711,
        Kondor,
    }

    public enum ServerStatus
    {
        Listen,
        Error,
        Stop,
        NotSpecified
    }

    public enum ClientStatus
    {
        Connection,
        Connect,
        Disconnect
    }

    public enum ComStatus
    {
        Connect,
        Error,
        Disconnect,
        NotAnswer
    }

    /// <summary>
    /// None plus one member for each of the arm, disarm, out-on and out-off operations declared in
    /// ICommandArm and ICommandOut.
    /// </summary>
    public enum AnswerType
    {
        None,
        CommandArm,
        CommandDisarm,
        CommandOutOn,
        CommandOutOff,
    }

    /// <summary>
    /// Receive and send events carry an ItemMainPacket, while command status carries an
    /// ItemAnswerPacket. Connection events identify a client by an IntPtr socket id.
    /// </summary>
    public delegate void ReceiveEventHadler(object sender, ItemMainPacket e);
    public delegate void CommandStatusHadler(object sender, ItemAnswerPacket e);
    public delegate void SendStatusHadler(object sender, ItemMainPacket e);
    public delegate void ServerStatusHandler(object sender, ServerStatus e);
    public delegate void ComStatusHandler(object sender, ComStatus e);
    public delegate void ClientStatusHandler(object sender, ClientStatus e);
    public delegate void ConnectionStatusHandler(object sender, System.IntPtr socket_id);
}
namespace EVBEBEX.Protocols.Interfaces
{
    public interface IProtocol
    {
        event ReceiveEventHadler ReceiveData;
        /// <summary>
        /// ReceiveDataDouble has the same delegate type as ReceiveData, so both kinds of handler
        /// receive an ItemMainPacket.
        /// </summary>
        event ReceiveEventHadler ReceiveDataDouble;
        event CommandStatusHadler StatusData;
        event ServerStatusHandler ServerStatus;
        event System.EventHandler<Arguments.DataErrorArgs> ErrorMessage;
        event System.EventHandler<Arguments.DataStreamArgs> DataStream;

        ProtocolType DataType { get; }
        ConnectionType SettingType { get; }
        int ReceivePacket { get; }
        bool CommandsArm { get; }
        bool CommandsOuts { get; }
        int FilterTimeout { get; set; }
        bool FilterOnlyMain { get; set; }
        bool NumberIsHEX { get; set; }
        int HeartbeatInterval { get; set; }
        int Tag { get; set; }
    }

    /// <summary>
    /// The sending counterpart of IProtocol. Send takes the same ItemMainPacket type, and
    /// SendStatus reports back with that packet.
    /// </summary>
    public interface IProtocolClient
    {
        event ClientStatusHandler ClientStatus;
        event SendStatusHadler SendStatus;
        event System.EventHandler<Arguments.DataErrorArgs> ErrorMessage;
        event System.EventHandler<Arguments.DataStreamArgs> DataStream;

        ProtocolType DataType { get; }
        ConnectionType SettingType { get; }
        bool AlwaysConnected { get; set; }
        int SendingPacket { get; }
        int HeartbeatInterval { get; set; }
        int Tag { get; set; }

        void Send(ItemMainPacket data);
    }

    /// <summary>
    /// Clients are addressed by the IntPtr socket_id raised through ClientConnected and
    /// ClientDisconnected, and Send and Kick take that same id.
    /// </summary>
    public interface ISettingTcpServer
    {
        event ConnectionStatusHandler ClientConnected;
        event ConnectionStatusHandler ClientDisconnected;

        int ServerPort { get; set; }
        bool IsServerStart { get; }
        int ClientsCount { get; }
        SessionManager SessionsManager { get; }

        /// <summary>
        /// The parameterless overload sits beside a settable ServerPort, while the other overload
        /// takes the port directly.
        /// </summary>
        void Start();
        void Start(int port);
        void Stop();
        void Send(System.IntPtr socket_id, byte[] data);
        void Kick(System.IntPtr socket_id);
    }

    public interface ISettingTcpClient
    {
        string ServerHost { get; set; }
        int ServerPort { get; set; }
        bool IsClientStart { get; }
        bool IsClientConnected { get; }

        void Connect();
        void Connect(string host, int port);
        void Send(byte[] data);
        void Disconnect();
    }

    /// <summary>
    /// Port, speed and timeouts are read-only here, and there are no open or close methods, so
    /// connection state is seen only through ComStatus and IsListening.
    /// </summary>
    public interface ISettingCom
    {
        event ComStatusHandler ComStatus;
        string ComPort { get; }
        int ComSpeed { get; }
        int ReadTimeout { get; }
        int WriteTimeout { get; }
        bool IsListening { get; }
    }

    /// <summary>
    /// Arm and disarm each have three overloads, which add a user and then a section. The object
    /// number is a string.
    /// </summary>
    public interface ICommandArm
    {
        void CommandToArm(string object_number);
        void CommandToArm(string object_number, int user);
        void CommandToArm(string object_number, int section, int user);
        void CommandToDisarm(string object_number);
        void CommandToDisarm(string object_number, int user);
        void CommandToDisarm(string object_number, int section, int user);
    }

    public interface ICommandOut
    {
        void CommandOutOn(string object_number, int out_number);
        void CommandOutOff(string object_number, int out_number);
    }
}
