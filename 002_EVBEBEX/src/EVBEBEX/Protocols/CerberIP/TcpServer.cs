/*
 * Receives text messages from TCP clients, splits them into packets and handles each by kind, and
 * sends arm, disarm and output commands back to connected clients. Event and answer packets
 * register the sending socket as a session for the packet's object number. The command methods
 * look up those sessions by object number, so a command for a number with no registered session
 * sends nothing. The NumberIsHEX flag sets both how incoming numbers are parsed and whether
 * outgoing numbers pass through IntToHex.
 */
using System;
using System.Linq;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Value;
using EVBEBEX.Protocols.BaseClasses;
using EVBEBEX.Protocols.Arguments;
using EVBEBEX.Protocols.Interfaces;
using App.Protocol;
using Formatting;
namespace EVBEBEX.Protocols.CerberIP
{
    public partial class TcpServer : EVBEBEX.Protocols.BaseClasses.MainTcpServer, EVBEBEX.Protocols.Interfaces.ICommandArm, EVBEBEX.Protocols.Interfaces.ICommandOut
    {
        /// <summary>
        /// Backing field for NumberIsHEX; it starts false, so numbers are treated as non-hex until
        /// the setter is called.
        /// </summary>
        private bool numberIsHex;
        public override bool CommandsArm
        {
            get
            {
                return true;
            }
        }
        public override bool CommandsOuts
        {
            get
            {
                return true;
            }
        }
        public override bool NumberIsHEX
        {
            get
            {
                return this.numberIsHex;
            }
            set
            {
                this.numberIsHex = value;
            }
        }
        public override ProtocolType DataType
        {
            get
            {
                return ProtocolType.CerberIP;
            }
        }
        /// <summary>
        /// The base handler runs first. Each field from SplitFields is then handled on its own, in
        /// order. An exception in any packet skips the rest of that message and is reported through
        /// CallErrorMessage.
        /// </summary>
        protected internal override void SocketServer_ReceiveMessage(object sender, ReceiveServerArgs e)
        {
            base.SocketServer_ReceiveMessage(sender, e);
            try
            {
                string[] strPackets = ProtocolParser.SplitFields(e.MessageString);
                for (int i = 0; i < strPackets.Length; i++)
                {
                    string str = strPackets[i];
                    PacketKind packetKind = ProtocolParser.ClassifyPacket(str);
                    // A main answer packet drops the sessions held by this socket, so later
                    // commands no longer reach it.
                    if (packetKind == PacketKind.CommandMainAnswer)
                    {
                        this.SessionsManager.RemoveSocket(e.ClientID);
                    }
                    else if (packetKind == PacketKind.CommandGetZone)
                    {
                        ItemMainPacket itemMainPacket = ProtocolParser.ParseItemMainPacket(str, this.NumberIsHEX);
                        // A packet that fails to parse is skipped without an acknowledgement or a
                        // count.
                        if (itemMainPacket == null)
                            continue;
                        // These fixed slices (characters 5–12 and 22–23) go back unchanged in the
                        // acknowledgement, so the reply echoes the raw text rather than the parsed
                        // number. A packet shorter than 24 characters makes Substring throw, and
                        // the catch below reports it.
                        string rawNumber = str.Substring(5, 8);
                        string PINNumber = str.Substring(22, 2);
                        // If the socket is not in the connection list, no session is registered,
                        // but the acknowledgement and data event still follow. A failed Register
                        // drops the socket's sessions, yet processing of this packet still
                        // continues.
                        SocketValue client = this.SocketServer.ConnectionList.Find(v => v.SocketID.Equals(e.ClientID));
                        if (client != null && !this.SessionsManager.Register(itemMainPacket.Number, e.ClientID, client.RemoteIP, 0))
                        {
                            this.SessionsManager.RemoveSocket(e.ClientID);
                        }
                        this.SendObject(e.ClientID, ProtocolFormatter.FormatEventAck(rawNumber, PINNumber));
                        // This counter goes up for every acknowledged event, including ones later
                        // flagged as repeats.
                        this.ReceivePacket = this.ReceivePacket + 1;
                        // The repeat filter uses FilterTimeout and FilterOnlyMain to decide
                        // whether this event repeats an earlier one. Repeats go to
                        // CallReceiveDataDouble instead of CallReceiveData, so listeners can tell
                        // them apart.
                        if (GetRepeatFilter().IsRepeat(itemMainPacket, this.FilterTimeout, this.FilterOnlyMain))
                        {
                            this.CallReceiveDataDouble(itemMainPacket);
                        }
                        else
                        {
                            this.CallReceiveData(itemMainPacket);
                        }
                    }
                    else if (packetKind == PacketKind.CommandAnswer)
                    {
                        // Answer packets register a session like events do, but they are neither
                        // acknowledged nor counted in ReceivePacket.
                        ItemAnswerPacket answerPacket = ProtocolParser.ParseItemAnswerPacket(str, this.NumberIsHEX);
                        if (answerPacket == null)
                            continue;
                        SocketValue client = this.SocketServer.ConnectionList.Find(v => v.SocketID.Equals(e.ClientID));
                        if (client != null && !this.SessionsManager.Register(answerPacket.Number, e.ClientID, client.RemoteIP, 0))
                        {
                            this.SessionsManager.RemoveSocket(e.ClientID);
                        }
                        this.CallStatusData(answerPacket);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The message text is a string-table prefix followed by the exception message, and
                // the stack trace is passed separately.
                this.CallErrorMessage(new DataErrorArgs(ex.StackTrace, global::Resources.StringTable.GetString(970) + ex.Message));
            }
        }
        /// <summary>
        /// Every outgoing command goes through here, so each string is encoded with its terminator
        /// before Send.
        /// </summary>
        private void SendObject(System.IntPtr ID, string strData)
        {
            this.Send(ID, ProtocolFormatter.EncodeWithTerminator(strData));
        }
        /// <summary>
        /// Without a user, the user field is string-table entry 18. When NumberIsHEX is set, the
        /// number sent may differ from the one used to find sessions.
        /// </summary>
        public void CommandToArm(string object_number)
        {
            string Number = null;
            if (this.NumberIsHEX)
            {
                Number = HelpersMain.IntToHex(object_number);
            }
            else
            {
                Number = object_number;
            }
            // Sessions are looked up by the object number as the caller gave it, before any hex
            // conversion. The result is copied to an array before sending.
            ItemSession[] sessions = this.SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession itemSession = sessions[i];
                this.SendObject(itemSession.SocketID, ProtocolFormatter.FormatArm(Number, global::Resources.StringTable.GetString(18)));
            }
        }
        public void CommandToArm(string object_number, int user)
        {
            string Number = null;
            if (this.NumberIsHEX)
            {
                Number = HelpersMain.IntToHex(object_number);
            }
            else
            {
                Number = object_number;
            }
            // A user outside 0–999 is replaced by 1, rather than the call being rejected: -3
            // becomes 1, 1500 becomes 1, and 0 and 999 are kept.
            if (user < 0)
                user = 1;
            if (user > 999)
                user = 1;
            ItemSession[] sessions = this.SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession itemSession = sessions[i];
                this.SendObject(itemSession.SocketID, ProtocolFormatter.FormatArm(Number, user.ToString()));
            }
        }
        /// <summary>
        /// The section number is sent as given, with no range check, unlike the user.
        /// </summary>
        public void CommandToArm(string object_number, int section, int user)
        {
            string Number = null;
            if (this.NumberIsHEX)
            {
                Number = HelpersMain.IntToHex(object_number);
            }
            else
            {
                Number = object_number;
            }
            if (user < 0)
                user = 1;
            if (user > 999)
                user = 1;
            ItemSession[] sessions = this.SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession itemSession = sessions[i];
                // The section variant uses FormatArmSection, which puts the section between the
                // number and the user.
                this.SendObject(itemSession.SocketID, ProtocolFormatter.FormatArmSection(Number, section.ToString(), user.ToString()));
            }
        }
        /// <summary>
        /// Mirrors CommandToArm(string) with the disarm format, again using string-table entry 18
        /// as the user field.
        /// </summary>
        public void CommandToDisarm(string object_number)
        {
            string Number = null;
            if (this.NumberIsHEX)
            {
                Number = HelpersMain.IntToHex(object_number);
            }
            else
            {
                Number = object_number;
            }
            ItemSession[] sessions = this.SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession itemSession = sessions[i];
                this.SendObject(itemSession.SocketID, ProtocolFormatter.FormatDisarm(Number, global::Resources.StringTable.GetString(18)));
            }
        }
        public void CommandToDisarm(string object_number, int user)
        {
            string Number = null;
            if (this.NumberIsHEX)
            {
                Number = HelpersMain.IntToHex(object_number);
            }
            else
            {
                Number = object_number;
            }
            // The same clamp as in the arm overloads: an out-of-range user becomes 1.
            if (user < 0)
                user = 1;
            if (user > 999)
                user = 1;
            ItemSession[] sessions = this.SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession itemSession = sessions[i];
                this.SendObject(itemSession.SocketID, ProtocolFormatter.FormatDisarm(Number, user.ToString()));
            }
        }
        /// <summary>
        /// Like the section arm variant, the section goes out unchecked, and only the user is
        /// clamped.
        /// </summary>
        public void CommandToDisarm(string object_number, int section, int user)
        {
            string Number = null;
            if (this.NumberIsHEX)
            {
                Number = HelpersMain.IntToHex(object_number);
            }
            else
            {
                Number = object_number;
            }
            if (user < 0)
                user = 1;
            if (user > 999)
                user = 1;
            ItemSession[] sessions = this.SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession itemSession = sessions[i];
                this.SendObject(itemSession.SocketID, ProtocolFormatter.FormatDisarmSection(Number, section.ToString(), user.ToString()));
            }
        }
        /// <summary>
        /// Sends an output-on command for one output to every session registered for the object
        /// number.
        /// </summary>
        public void CommandOutOn(string object_number, int out_number)
        {
            string Number = null;
            if (this.NumberIsHEX)
            {
                Number = HelpersMain.IntToHex(object_number);
            }
            else
            {
                Number = object_number;
            }
            // An output number outside 0–999 returns silently without sending, unlike the user
            // clamp: 1000 sends nothing, and 0 is sent.
            if (out_number < 0)
                return;
            if (out_number > 999)
                return;
            ItemSession[] sessions = this.SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession itemSession = sessions[i];
                this.SendObject(itemSession.SocketID, ProtocolFormatter.FormatOutputOn(Number, out_number.ToString()));
            }
        }
        /// <summary>
        /// Mirrors CommandOutOn, but formats an output-off command.
        /// </summary>
        public void CommandOutOff(string object_number, int out_number)
        {
            string Number = null;
            if (this.NumberIsHEX)
            {
                Number = HelpersMain.IntToHex(object_number);
            }
            else
            {
                Number = object_number;
            }
            // The same silent return as CommandOutOn for output numbers below 0 or above 999.
            if (out_number < 0)
                return;
            if (out_number > 999)
                return;
            ItemSession[] sessions = this.SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession itemSession = sessions[i];
                this.SendObject(itemSession.SocketID, ProtocolFormatter.FormatOutputOff(Number, out_number.ToString()));
            }
        }
    }
}
