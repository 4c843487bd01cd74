/*
 * Keeps a list of thread records loaded from a SQLite table and runs one TcpServer per record,
 * linking each server to its record by setting the server's Tag to the record's Index. Packets and
 * status changes from any server with a positive Tag are re-raised as ReceiveEvent and
 * ThreadStatus, carrying that index. Add, Edit and Delete change the database first, then the
 * in-memory list, then the matching server, and finally raise ThreadsListUpdate on a background
 * task. The oSync lock guards both lists.
 */
using System;
using System.Collections.Generic;
using EVBEBEX.Protocols;
using EVBEBEX.Protocols.Surgard;
using Common.SqliteWrapper;
using MelvoNix.Database;
using System.Threading.Tasks;

namespace MelvoNix
{
    public partial class ThreadManager
    {
        #region Event Handler

        public class ReceiveEventArgs : EventArgs
        {
            /// <summary>
            /// Defaults to -1 until the forwarding handler sets it from the server's Tag.
            /// </summary>
            public int ThreadIndex { get; set; }
            public ItemMainPacket EventPacket { get; set; }

            public ReceiveEventArgs()
            {
                ThreadIndex = -1;
            }
        }
        public event EventHandler<ReceiveEventArgs> ReceiveEvent;

        public class ThreadStatusArgs : EventArgs
        {
            public int ThreadIndex { get; set; }
            /// <summary>
            /// Starts as NotSpecified until a real server status is copied in.
            /// </summary>
            public ServerStatus ThreadStatus { get; set; }

            public ThreadStatusArgs()
            {
                ThreadIndex = -1;
                ThreadStatus = ServerStatus.NotSpecified;
            }
        }
        public event EventHandler<ThreadStatusArgs> ThreadStatus;

        /// <summary>
        /// Raised from a thread-pool task, so handlers do not run on the thread that changed the
        /// list.
        /// </summary>
        public event EventHandler<EventArgs> ThreadsListUpdate;
        #endregion

        public List<ItemThread> ListThreads { get; private set; }
        private List<TcpServer> mListTcpServers;
        /// <summary>
        /// The handlers are kept as delegate fields so every server is subscribed with the same
        /// delegate instance.
        /// </summary>
        private readonly ServerStatusHandler mServerStatusHandler;
        private readonly ReceiveEventHadler mReceiveEventHandler;

        private object oSync;

        private DbThread threadDatabase;

        public ThreadManager()
        {
            threadDatabase = new DbThread(PathCheck.PathData, "Surgard03.dblite", SynchronousType.NORMAL, JournalMode.Memory, true);

            ListThreads = new List<ItemThread>();

            mListTcpServers = new List<TcpServer>();

            oSync = new object();

            mServerStatusHandler = TcpServerStatus;

            mReceiveEventHandler = TcpServerOnReceiveEvent;

            // Replaces the empty list created above with the stored rows.
            ListThreads = threadDatabase.GetTable();

            // Servers are started on a background task about 500 ms later, so the constructor
            // returns before any port is opened and before ThreadsListUpdate first fires.
            Task.Factory.StartNew(() =>
            {
                Task.Delay(500).Wait();
                StartAllSurgardTcp();
            });
        }

        private void StartAllSurgardTcp()
        {
            // Loops over a copied array rather than the live list.
            var listThreads = ListThreads.ToArray();

            for (var i = 0; i < listThreads.Length; i++)
            {
                var item = listThreads[i];
                AddSurgardTcp(item, true);
            }

            OnThreadsListUpdate();
        }

        /// <summary>
        /// With mode false the server is only registered and not started; both callers here pass
        /// true.
        /// </summary>
        private TcpServer AddSurgardTcp(ItemThread param, bool mode = false)
        {
            TcpServer tcpServer = new TcpServer();
            tcpServer.ServerPort = param.Port;
            tcpServer.Tag = param.Index;
            tcpServer.FilterTimeout = 0;
            tcpServer.ServerStatus += mServerStatusHandler;
            tcpServer.ReceiveData += mReceiveEventHandler;

            // Lock is re-entrant, so callers that already hold oSync, such as Add, do not deadlock
            // here.
            lock (oSync)
                mListTcpServers.Add(tcpServer);

            if (mode)
            {
                tcpServer.Start();
            }

            return tcpServer;
        }

        private void UpdateSurgardTcp(ItemThread param)
        {
            TcpServer tcpServer;
            lock (oSync)
            {
                // Finds the server by Tag; if none matches, both null-conditional calls are
                // skipped and nothing restarts.
                tcpServer = mListTcpServers.Find(o => o.Tag == param.Index);

                tcpServer?.Stop();
                // Restarts on the record's port, which Edit has already set to the new value.
                tcpServer?.Start(param.Port);
            }
        }

        private void DeleteSurgardTcp(int index)
        {
            TcpServer tcpServer;
            lock (oSync)
            {
                tcpServer = mListTcpServers.Find(o => o.Tag == index);

                if (tcpServer != null)
                {
                    tcpServer.Stop();
                    mListTcpServers.Remove(tcpServer);
                }
            }
        }

        private void TcpServerOnReceiveEvent(object sender, ItemMainPacket e)
        {
            var server = sender as TcpServer;

            // Servers whose Tag is zero or negative, or a sender that is not a TcpServer, produce
            // no event.
            if (server?.Tag > 0) 
                ReceiveEvent?.Invoke(this, new ReceiveEventArgs {ThreadIndex = server.Tag, EventPacket = e});
        }

        private void TcpServerStatus(object sender, ServerStatus e)
        {
            var server = sender as TcpServer;

            if (server?.Tag > 0)
                ThreadStatus?.Invoke(this, new ThreadStatusArgs {ThreadIndex = server.Tag, ThreadStatus = e});
        }

        #region Public Method

        /// <summary>
        /// Get SurgardTCP item by index
        /// </summary>
        public ItemThread Get(int index)
        {
            ItemThread value;
            lock (oSync)
                value = ListThreads.Find(o => o.Index == index);

            return value;
        }

        public int GetPrefix(int index)
        {
            int value;
            lock (oSync)
            {
                var item = ListThreads.Find(o => o.Index == index);
                // A missing index gives a prefix of 0.
                value = item != null ? item.Prefix : 0;
            }

            return value;
        }

        public bool GetListenStatus(int index)
        {
            bool value;
            lock (oSync)
            {
                var tcp = mListTcpServers.Find(o => o.Tag == index);
                // False both when no server has this Tag and when it exists but is not listening.
                value = tcp != null && tcp.IsListening;
            }

            return value;
        }

        public bool Add(string name, int port, int prefix)
        {
            bool result;
            lock (oSync)
            {
                // A port already used by any record rejects the add without touching the database.
                if (ListThreads.Find(o => o.Port == port) != null)
                    result = false;
                else
                {
                    ItemThread addValue = new ItemThread
                    {
                        Name = name,
                        Port = port,
                        Prefix = prefix
                    };
                    
                    // The new row is read back by its returned index so the list holds the stored
                    // record, with its assigned Index; an index of 0 or less counts as failure.
                    var index = threadDatabase.Insert(addValue);

                    if (index > 0)
                    {
                        addValue = threadDatabase.GetItem(index);
                    }
                    else
                    {
                        addValue = null;
                    }

                    if (addValue != null)
                    {
                        ListThreads.Add(addValue);
                        // Called while oSync is held, which AddSurgardTcp takes again.
                        AddSurgardTcp(addValue, true);
                        OnThreadsListUpdate();
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        public bool Edit(int index, string name, int port, int prefix)
        {
            ItemThread editValue;
            lock (oSync)
                editValue = ListThreads.Find(o => o.Index == index);

            if (editValue == null)
            {
                return false;
            }

            lock (oSync)
            {
                // The port check skips the record being edited, so keeping the same port is
                // allowed, while a port held by another record makes the edit return false.
                if (ListThreads.Find(o => o.Index != index && o.Port == port) == null)
                {
                    var old = (editValue.Name, editValue.Port, editValue.Prefix);
                    // The record in ListThreads is changed in place, so readers see the new values
                    // before the database update finishes.
                    editValue.Name = name;
                    editValue.Port = port;
                    editValue.Prefix = prefix;

                    if (threadDatabase.Update(editValue))
                    {
                        UpdateSurgardTcp(editValue);
                        OnThreadsListUpdate();
                        return true;
                    }
                    // A failed update puts the old values back, as the database and the server keep
                    // them.
                    (editValue.Name, editValue.Port, editValue.Prefix) = old;
                }
            }

            return false;
        }
        
        public void Delete(int index)
        {
            ItemThread deleteValue;
            lock (oSync)
                deleteValue = ListThreads.Find(o => o.Index == index);

            if (deleteValue != null)
            {
                // The row is deleted before the record leaves the list and its server stops; the
                // return value of Delete is not checked.
                threadDatabase.Delete(index);
                lock (oSync)
                    ListThreads.Remove(deleteValue);
                DeleteSurgardTcp(index);
                OnThreadsListUpdate();
            }
        }

        #endregion

        private void OnThreadsListUpdate()
        {
            // Fire-and-forget: the caller does not wait for subscribers to run.
            Task.Factory.StartNew(ThreadsListUpdateProcess);
        }

        private void ThreadsListUpdateProcess()
        {
            // Waits about 5 ms on the pool thread before invoking subscribers.
            Task.Delay(5).Wait();

            ThreadsListUpdate?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
