/*
 * Takes alarm events reported by the thread manager, holds them in a pending list, and forwards
 * them as Surgard packets over one of two TCP receivers. EventReceive turns each incoming packet
 * into a list event and queues a receipt code. It then either sends the event at once or raises
 * AddEventList so it can be shown. SendEvent and GeneratEvent both write into the private
 * BufferManager, which a 200 ms timer drains one entry per tick through the active client;
 * SendStatus marks confirmed entries. _activeClient and _clientErrors are shared by both client
 * status handlers and decide which receiver carries the traffic.
 */
using System;
using System.Linq;
using EVBEBEX.Protocols;
using EVBEBEX.Buffers;
using EVBEBEX.Protocols.Surgard;
using System.Timers;
using System.Threading;

using MelvoNix.Settings;

namespace MelvoNix
{
    /// <summary>
    /// Singleton reached through Instance; the private constructor wires every collaborator
    /// together, so no other setup call is needed before use.
    /// </summary>
    public class EventForwarder
    {
        #region [ delegate ]

        /// <summary>
        /// Payload for AddEventList: the thread that received the event and the list entry built
        /// from it.
        /// </summary>
        public class ReceiveEventArgs : EventArgs
        {
            public ItemThread ThreadReceive { get; private set; }
            public ItemEvent NewEvent { get; private set; }
            public ReceiveEventArgs(ItemThread thread, ItemEvent evnt)
            {
                ThreadReceive = thread;
                NewEvent = evnt;
            }
        }

        #endregion [ delegate ]

        public event EventHandler<EventArgs> RefreshEventList;
        public event EventHandler<ReceiveEventArgs> AddEventList;

        private static EventForwarder _instance = null;
        public static EventForwarder Instance
        {
            get
            {
                // The instance is built on the first read of Instance, and since the constructor
                // connects both clients and enables both timers, that first read also starts
                // forwarding.
                return _instance ?? (_instance = new EventForwarder());
            }
        }

        public LogsManager logger { get; private set; }
        public SettingManager setting { get; set; }
        public TemplateManager templates { get; private set; }
        public EventsManager events { get; private set; }
        public Kobra8Integrator integrator { get; private set; }
        public ThreadManager threads { get; private set; }

        BufferManager _bm;
        BufferManager PrivateBuffer
        {
            get { return _bm; }
            set { _bm = value; }
        }

        public TcpClient client1 { get; private set; }
        public TcpClient client2 { get; private set; }

        /// <summary>
        /// Timer para o envio automático dos eventos
        /// </summary>
        private System.Timers.Timer _timmerAutoSend;

        /// <summary>
        /// Timer para processar o Buffer
        /// </summary>
        private System.Timers.Timer _timmerProcess;

        /// <summary>
        /// Flag 1-Primario Ativo 2-Secundario Ativo
        /// </summary>
        private int _activeClient = 0;

        /// <summary>
        /// Erros do Cliente ativo
        /// </summary>
        private int _clientErrors = 0;

        /// <summary>
        /// Managers, buffer and clients are created first, handlers are attached next, and only
        /// then are connections opened and timers enabled, so no timer tick or status callback
        /// finds a missing object.
        /// </summary>
        private EventForwarder()
        {
            logger = LogsManager.Instance;
            setting = SettingManager.Instance;

            templates = new TemplateManager();

            events = new EventsManager();

            integrator = new Kobra8Integrator();

            threads = new ThreadManager();

            // Outgoing packets wait in this BufferManager, kept under PathCheck.PathData with the
            // name "data", until a send is confirmed.
            PrivateBuffer = new BufferManager(PathCheck.PathData, "data");

            client1 = new TcpClient();
            client2 = new TcpClient();

            _timmerAutoSend = new System.Timers.Timer();
            _timmerProcess = new System.Timers.Timer();

            // The primary receiver starts as the active link; the field's declared value of 0
            // would match neither check in SendBufferRequest.
            _activeClient = 1;

            setting.ChangeSetting += ChangeSetting;

            // Subscribed before Connect below so that status changes raised by the connection
            // attempts reach the status handlers.
            threads.ReceiveEvent += EventReceive;
            threads.ThreadStatus += ThreadStatus;

            integrator.SetConfig(setting.Kobra8Server, setting.Kobra8Pud);

            client1.SendStatus += SendStatus;
            client1.ClientStatus += Client1Status;

            client2.SendStatus += SendStatus;
            client2.ClientStatus += Client2Status;

            // Both receivers are connected from the start, but only the one chosen by
            // _activeClient is used for sending; the other stays connected as the fallback.
            client1.Connect(setting.SurgardMain, setting.SurgardMainPort);
            client2.Connect(setting.SurgardDouble, setting.SurgardDoublePort);

            _timmerAutoSend.Elapsed += AutoSendEvents;
            // Auto-send check every 10 s. Buffer draining (SendBufferRequest) runs every 200 ms.
            _timmerAutoSend.Interval = new TimeSpan(0, 0, 10).TotalMilliseconds;
            _timmerAutoSend.Enabled = true;

            _timmerProcess.Elapsed += SendBufferRequest;
            _timmerProcess.Interval = 200;
            _timmerProcess.Enabled = true;
        }

        private void SendBufferRequest(object o, ElapsedEventArgs s)
        {
            // Sending is driven by a 200 ms timer, and only the active link (_activeClient) is
            // used. If that link is down, the tick returns before GetToSend, so the buffered packet
            // waits instead of going to the other receiver.
            if (_activeClient == 1 && client1.IsClientConnected == false)
                return;

            if (_activeClient == 2 && client2.IsClientConnected == false)
                return;

            // A single entry is taken per tick, so at the 200 ms interval the buffer drains at
            // most 5 packets per second.
            BufferData buffer = PrivateBuffer.GetToSend();
            if (buffer == null)
                return;

            ItemThread thread = threads.Get(buffer.ThreadIndex);

            if (thread != null)
            {
                // The account number sent to the receiver is the thread's Prefix combined with the
                // event number by Helper.FullNumber.
                ItemMainPacket packet = new ItemMainPacket(Helper.FullNumber(thread.Prefix, buffer.Number), buffer.Code, buffer.Section, buffer.Zone);
                // IndexKey carries the buffer entry's index so that SendStatus can mark exactly
                // this entry once the client reports the send.
                packet.IndexKey = buffer.Index;

                if (_activeClient == 1)
                    client1.Send(packet);
                else
                    client2.Send(packet);
            }
            else
            {
                // An entry whose thread no longer exists cannot be turned into a packet, so it is
                // passed to Successed, the same call a confirmed send gets.
                PrivateBuffer.Successed(buffer.Index);
            }
        }

        private void AutoSendEvents(object o, ElapsedEventArgs s)
        {
            // With AutoSend off, pending events stay in the list until SendEvent or a cancel call
            // is made for them.
            if (setting.AutoSend == false)
                return;

            lock (events.ListEvents)
            {
                // Iterates over an array copy because SendEvent deletes from ListEvents inside
                // this loop; the lock keeps other users of the list out while the pass runs.
                foreach (ItemEvent itemEvent in events.ListEvents.ToArray())
                {
                    // The event decides from its own timing and the configured AutoSendTimeout
                    // whether it has waited long enough.
                    if (itemEvent.IsTimeToSend(setting.AutoSendTimeout))
                        SendEvent(itemEvent.Index);
                }
            }
        }

        private void ChangeSetting(object o, EventArgs s)
        {
            // The integrator is reconfigured on every settings change, while each client
            // reconnects only if its host or port actually changed.
            integrator.SetConfig(setting.Kobra8Server, setting.Kobra8Pud);

            if (!client1.ServerHost.Equals(setting.SurgardMain) || client1.ServerPort != setting.SurgardMainPort)
                client1.Connect(setting.SurgardMain, setting.SurgardMainPort);

            if (!client2.ServerHost.Equals(setting.SurgardDouble) || client2.ServerPort != setting.SurgardDoublePort)
                client2.Connect(setting.SurgardDouble, setting.SurgardDoublePort);
        }

        /// <summary>
        /// Connect on the primary always makes it active again and clears the error count. Any
        /// other status counts only while the primary is active: errors go 1, 2, 3, and the fourth
        /// pushes the count past 3, which switches to the secondary and resets the count.
        /// </summary>
        private void Client1Status(object o, ClientStatus s)
        {
            if (s == ClientStatus.Connect)
            {
                if (_activeClient != 1)
                    _activeClient = 1;
                _clientErrors = 0;
                return;
            }

            if (_activeClient == 1)
            {
                _clientErrors++;
                if (_clientErrors > 3)
                {
                    _activeClient = 2;
                    _clientErrors = 0;
                }
            }
        }

        /// <summary>
        /// Unlike the primary, a Connect on the secondary never makes it active; it only clears the
        /// error count when it already is. Four non-connect statuses while active switch back to
        /// the primary.
        /// </summary>
        private void Client2Status(object o, ClientStatus s)
        {
            if (s == ClientStatus.Connect)
            {
                if (_activeClient == 2)
                    _clientErrors = 0;
                return;
            }

            if (_activeClient == 2)
            {
                _clientErrors++;
                if (_clientErrors > 3)
                {
                    _activeClient = 1;
                    _clientErrors = 0;
                }
            }
        }

        private void SendStatus(object o, ItemMainPacket s)
        {
            // Only positive keys are marked, so a packet whose IndexKey is zero or negative never
            // reaches Successed through this handler.
            if(s.IndexKey > 0)
            {
                PrivateBuffer.Successed(s.IndexKey);
            }
        }

        #region [ Event ]

        private void ThreadStatus(object o, ThreadManager.ThreadStatusArgs s)
        {
            ItemThread item = null;
            // Status changes from threads that threads.Get cannot find are not logged.
            item = threads.Get(s.ThreadIndex);
            if (item == null)
                return;
            logger.WriteLog(string.Concat("Thread index", s.ThreadIndex, ", nome: ", item.Name, ", Status: ", s.ThreadStatus));
        }

        /// <summary>
        /// An incoming packet is dropped without a log entry if its thread is unknown, if
        /// ItemEvent.Build returns null, or if no template exists for its code.
        /// </summary>
        private void EventReceive(object o, ThreadManager.ReceiveEventArgs s)
        {
            ItemTemplate itemTemplate = null;
            ItemThread itemThread = null;
            ItemEvent itemEvent = null;

            itemThread = threads.Get(s.ThreadIndex);
            if (itemThread == null)
                return;

            itemEvent = ItemEvent.Build(s.EventPacket, s.ThreadIndex);
            if (itemEvent == null)
                return;

            itemTemplate = templates.GetTemplate(itemEvent.Code);
            if (itemTemplate == null)
                return;

            logger.WriteLog(string.Concat("Evento recebido na thread ", itemThread.Name, ", nome: ", itemEvent.ToString()));

            // A receipt packet with the configured receive code is queued before the event is
            // added, so the receiver is notified even when the event waits in the list.
            GeneratEvent(itemThread.Index, itemEvent.Number, ItemTemplate.EventsType.ReceiveEvent);

            // Add's return value replaces itemEvent; only a non-null result whose template has
            // AutoSend set is sent at once, and in that case AddEventList is not raised.
            itemEvent = events.Add(itemEvent);

            if (itemEvent != null)
            {
                if (itemTemplate.AutoSend == true)
                {
                    SendEvent(itemEvent.Index);
                    return;
                }
            }

            // Raised for every event that was not auto-sent, passing whatever Add returned.
            EventHandler<ReceiveEventArgs> AddEvent = AddEventList;
            if (AddEvent != null) AddEvent(this, new ReceiveEventArgs(itemThread, itemEvent));
        }

        #endregion [ Event ]

        #region [ Public ]

        /// <summary>
        /// Envia o Evento da Lista
        /// </summary>
        /// <param name="index"></param>
        public void SendEvent(int index)
        {
            ItemEvent itemEvent = null;

            itemEvent = events.GetEvent(index);
            if (itemEvent == null)
                return;

            // The event leaves the pending list before it is buffered, so it is no longer a
            // candidate for AutoSendEvents or the cancel methods once queued.
            events.Delete(index);

            logger.WriteLog(string.Concat("Enviando Evento ", itemEvent.Number, " do Objeto ", itemEvent.ThreadIndex.ToString()));

            // The list event's own Index is passed to BufferData, where GeneratEvent passes -1.
            PrivateBuffer.Add(new BufferData(itemEvent.ThreadIndex, itemEvent.Index, itemEvent.Number, itemEvent.Code, itemEvent.Section, itemEvent.Zone));

            EventHandler<EventArgs> refresh = RefreshEventList;
            if (refresh != null) refresh(this, EventArgs.Empty);
        }

        /// <summary>
        /// Cancela o evento pelo index de acesso
        /// </summary>
        /// <param name="index"></param>
        public void CancleEvent(int index)
        {
            ItemEvent itemEvent = null;
            ItemThread itemThread = null;

            itemEvent = events.GetEvent(index);
            if (itemEvent == null)
                return;

            // The cancel code is queued only when the event's thread still exists; the event is
            // removed from the list either way.
            itemThread = threads.Get(itemEvent.ThreadIndex);

            if (itemThread != null)
                GeneratEvent(itemThread.Index, itemEvent.Number, ItemTemplate.EventsType.CancleEvent);

            logger.WriteLog(string.Concat("Cancelando Evento ", itemEvent.Number, " do Objeto ", itemEvent.ThreadIndex.ToString()));

            events.Delete(index);

            EventHandler<EventArgs> refresh = RefreshEventList;
            if (refresh != null) refresh(this, EventArgs.Empty);
        }

        /// <summary>
        /// Cancela o evento pelo código de objeto
        /// </summary>
        /// <param name="index"></param>
        public void CancleEventObject(int index)
        {
            ItemEvent itemEvent = null;
            ItemThread itemThread = null;

            itemEvent = events.GetEvent(index);
            if (itemEvent == null)
                return;

            itemThread = threads.Get(itemEvent.ThreadIndex);

            if (itemThread != null)
                GeneratEvent(itemThread.Index, itemEvent.Number, ItemTemplate.EventsType.CancleEvent);

            logger.WriteLog(string.Concat("Cancelando Evento ", itemEvent.Number, " do Objeto ", itemEvent.ThreadIndex.ToString()));

            // Unlike CancleEvent, the removal goes through DeleteFromObject with the event's
            // thread index and number instead of the single index.
            events.DeleteFromObject(itemEvent.ThreadIndex, itemEvent.Number);

            EventHandler<EventArgs> refresh = RefreshEventList;
            if (refresh != null) refresh(this, EventArgs.Empty);
        }

        /// <summary>
        /// Cancela todos os envios em fila
        /// </summary>
        public void CancleEventAll()
        {
            // The log line and DeleteAll only happen when the list has entries, but
            // RefreshEventList is raised in both cases.
            if (events.ListEvents.Count > 0)
            {
                logger.WriteLog("Eventos Cancelados");
                events.DeleteAll();
            }

            EventHandler<EventArgs> refresh = RefreshEventList;
            if (refresh != null) refresh(this, EventArgs.Empty);
        }

        /// <summary>
        /// Cria um evento no sistema
        /// </summary>
        /// <param name="thread_ind"></param>
        /// <param name="object_number"></param>
        /// <param name="type"></param>
        public void GeneratEvent(int thread_ind, string object_number, ItemTemplate.EventsType type)
        {
            string code;
            string zone;
            string section;

            // Section is always "0000"; zone defaults to "000" and is widened to "0000" only for
            // receive and cancel notices.
            section = "0000";
            zone = "000";

            switch (type)
            {
                case ItemTemplate.EventsType.AlarmButton:
                    code = setting.CodeHandAlarmButton;
                    break;
                case ItemTemplate.EventsType.Alarm:
                    code = setting.CodeHandAlarm;
                    break;
                case ItemTemplate.EventsType.Fire:
                    code = setting.CodeHandAlarmFire;
                    break;
                case ItemTemplate.EventsType.ReceiveEvent:
                    code = setting.CodeEventReceive;
                    zone = "0000";
                    break;
                case ItemTemplate.EventsType.CancleEvent:
                    code = setting.CodeEventCancle;
                    zone = "0000";
                    break;
                // Any other event type falls back to the hand alarm code.
                default:
                    code = setting.CodeHandAlarm;
                    break;
            }

            // Queued straight into the buffer, bypassing the pending list, so generated events are
            // never shown or cancelled there.
            PrivateBuffer.Add(new BufferData(thread_ind, -1, object_number, code, section, zone));
        }

        public string GetObjectName(string number, int thr_receiver)
        {
            // Returns an empty string when the receiving thread is unknown; otherwise the
            // integrator resolves the name from the number and that thread's Prefix.
            ItemThread itemThread = threads.Get(thr_receiver);

            if (itemThread != null)
                return integrator.GetName(number, itemThread.Prefix);
            else
                return string.Empty;
        }

        #endregion [ Public ]
    }
}
