/*
 * Records one connection's object number, socket handle, remote address and port, plus the local
 * time the record was created. Constructors and setters are internal, so only this assembly can
 * fill or change it.
 */
using System;
namespace EVBEBEX.Protocols {
	public class ItemSession {
		public string ObjectNumber {
			get;
			internal set;
		}
		public IntPtr SocketID {
			get;
			internal set;
		}
		public string IPAddress {
			get;
			internal set;
		}
		public int RemotePort {
			get;
			internal set;
		}
		public DateTime TimeActive {
			get;
			internal set;
		}
		
		internal ItemSession() {
			ObjectNumber = string.Empty;
			SocketID = IntPtr.Zero;
			// RemotePort is left at its default of 0 here.
			IPAddress = "255.255.255.255";
			TimeActive = DateTime.Now;
		}//ItemSession
		internal ItemSession(string object_number, IntPtr socket_id, string ip_address, int port) {
			ObjectNumber = object_number;
			SocketID = socket_id;
			IPAddress = ip_address;
			RemotePort = port;
			TimeActive = DateTime.Now;
		}//ItemSession
	}//ItemSession
}//EVBEBEX.Protocols
