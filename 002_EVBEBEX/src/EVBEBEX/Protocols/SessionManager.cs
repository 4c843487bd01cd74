using System;
using System.Collections.Generic;

namespace EVBEBEX.Protocols
{
    /// <summary>
    /// Which client socket each object number reports through, so commands reach the object. A
    /// number has one session; one socket may carry several numbers.
    /// </summary>
    public class SessionManager
    {
        readonly List<ItemSession> sessions = new List<ItemSession>();

        /// <summary>
        /// Registers the number on the socket, or refreshes that session. False when another
        /// socket holds the number: the caller decides what becomes of it.
        /// </summary>
        internal bool Register(string number, IntPtr socket, string ip, int port)
        {
            lock (sessions)
            {
                var session = sessions.Find(s => s.ObjectNumber == number);
                if (session == null)
                {
                    sessions.Add(new ItemSession(number, socket, ip, port));
                    return true;
                }
                if (session.SocketID != socket)
                    return false;
                session.IPAddress = ip;
                session.RemotePort = port;
                session.TimeActive = DateTime.Now;
                return true;
            }
        }

        /// <summary>
        /// Moves the number's session to the socket it now reports through.
        /// </summary>
        internal void MoveSession(IntPtr socket, string number)
        {
            lock (sessions)
            {
                var session = sessions.Find(s => s.ObjectNumber == number);
                if (session == null)
                    return;
                session.SocketID = socket;
                session.TimeActive = DateTime.Now;
            }
        }

        /// <summary>
        /// Drops every session of a socket whose connection closed, whose peer said it leaves or
        /// that could not be registered.
        /// </summary>
        internal void RemoveSocket(IntPtr socket)
        {
            lock (sessions)
                sessions.RemoveAll(s => s.SocketID == socket);
        }

        public List<ItemSession> GetSessions(string number)
        {
            lock (sessions)
                return sessions.FindAll(s => s.ObjectNumber == number);
        }
    }
}
