/*
 * Holds a factory for the TCP server and the enums for listener status and error kinds. It also
 * holds SocketValue, the id and remote IP that the server lists for each connected client.
 */
namespace CYSANIX.Sockets
{
    public static class SocketsFactory
    {
        /// <summary>
        /// Each call returns a new server with its own listener and client list.
        /// </summary>
        public static Tcp.TcpServer TcpServer()
        {
            return new Tcp.TcpServer();
        }
    }

    public enum ServerStatus
    {
        Listen,
        Stop
    }

    public enum ServerErrorType
    {
        /// <summary>
        /// The listener could not start or stopped accepting connections.
        /// </summary>
        Colletion,
        ClientCount
    }

    public enum ClientErrorType
    {
        Connect,
        Send
    }
}

namespace CYSANIX.Sockets.Value
{
    public class SocketValue
    {
        internal SocketValue(System.IntPtr id, string ip)
        {
            SocketID = id;
            RemoteIP = ip;
        }

        public System.IntPtr SocketID { get; }

        public string RemoteIP { get; }
    }
}
