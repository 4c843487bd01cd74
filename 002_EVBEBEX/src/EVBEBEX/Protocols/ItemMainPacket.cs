/*
 * Holds one packet record: six text fields, an integer key and the local time the record was
 * built, plus two content comparisons. Every constructor sets IndexKey to -1, stamps PacketTime,
 * and turns omitted text fields into empty strings. EqualsData matches on number, code, section
 * and zone; EqualsDataFull also requires line and receiver. Neither compares IndexKey or
 * PacketTime.
 */
using System;
namespace EVBEBEX.Protocols {
	public class ItemMainPacket {
		public DateTime PacketTime {
			get;
			set;
		}
		public int IndexKey {
			get;
			set;
		}
		public string Line {
			get;
			set;
		}
		public string Receiver {
			get;
			set;
		}
		public string Number {
			get;
			set;
		}
		public string Code {
			get;
			set;
		}
		public string Section {
			get;
			set;
		}
		public string Zone {
			get;
			set;
		}
		
		public ItemMainPacket() {
			IndexKey = -1;
			// Empty rather than null strings keep the Equals calls below from throwing when made
			// on this instance.
			Line = string.Empty;
			Receiver = string.Empty;
			Number = string.Empty;
			Code = string.Empty;
			Section = string.Empty;
			Zone = string.Empty;
			PacketTime = DateTime.Now;
		}//ItemMainPacket
		public ItemMainPacket(string number, string code, string section, string zone) {
			IndexKey = -1;
			Line = string.Empty;
			Receiver = string.Empty;
			// Arguments are stored as given, so a null here makes the compare methods throw on
			// this instance.
			Number = number;
			Code = code;
			Section = section;
			Zone = zone;
			PacketTime = DateTime.Now;
		}//ItemMainPacket
		public ItemMainPacket(string line, string receiver, string number, string code, string section, string zone) {
			IndexKey = -1;
			Line = line;
			Receiver = receiver;
			Number = number;
			Code = code;
			Section = section;
			Zone = zone;
			PacketTime = DateTime.Now;
		}//ItemMainPacket
		public bool EqualsData(ItemMainPacket obj) {
			// string.Equals is ordinal and case-sensitive; a null field in obj gives false, but a
			// null obj throws.
			if (Number.Equals(obj.Number) && Code.Equals(obj.Code) && Section.Equals(obj.Section))
				return Zone.Equals(obj.Zone);
			return false;
		}//EqualsData
		public bool EqualsDataFull(ItemMainPacket obj) {
			// Packets differing only in Receiver pass EqualsData yet fail here.
			if ((Line.Equals(obj.Line) && Receiver.Equals(obj.Receiver) && Number.Equals(obj.Number) && Code.Equals(obj.Code) && Section.Equals(obj.Section)) && Zone.Equals(obj.Zone))
				return true;
			return false;
		}//EqualsDataFull
	}//ItemMainPacket
}//EVBEBEX.Protocols
