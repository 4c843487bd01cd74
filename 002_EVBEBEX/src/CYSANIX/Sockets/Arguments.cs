/*
 * Event argument types for the socket server and client events: which client an event concerns,
 * the bytes that arrived, and an error kind with its message. The constructors are internal, so
 * only this assembly creates these objects, and handlers can only read them.
 */
using System;
using System.Text;

namespace CYSANIX.Sockets.Arguments
{
    public class ClientConnectionArgs : EventArgs
    {
        internal ClientConnectionArgs(IntPtr id)
        {
            ClientID = id;
        }

        public IntPtr ClientID { get; }
    }

    public class ReceiveServerArgs : EventArgs
    {
        internal ReceiveServerArgs(IntPtr id, byte[] bytes)
        {
            ClientID = id;
            MessageBytes = bytes;
        }

        public IntPtr ClientID { get; }

        public byte[] MessageBytes { get; }

        /// <summary>
        /// Decoded from MessageBytes again on each read, as ASCII, so any byte above 127 becomes
        /// '?'.
        /// </summary>
        public string MessageString => Encoding.ASCII.GetString(MessageBytes);
    }

    public class ReceiveClientArgs : EventArgs
    {
        internal ReceiveClientArgs(byte[] bytes)
        {
            MessageBytes = bytes;
        }

        public byte[] MessageBytes { get; }
    }

    public class ErrorServerArgs : EventArgs
    {
        internal ErrorServerArgs(ServerErrorType type, string message)
        {
            Type = type;
            Message = message;
        }

        public ServerErrorType Type { get; }

        public string Message { get; }
    }

    public class ErrorClientArgs : EventArgs
    {
        internal ErrorClientArgs(ClientErrorType type, string message)
        {
            Type = type;
            Message = message;
        }

        public ClientErrorType Type { get; }

        public string Message { get; }
    }
}
