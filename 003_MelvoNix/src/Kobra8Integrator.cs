/*
 * Wraps an SDK client that polls the connection every five minutes and reports the result through
 * the Status event. It also looks up object names, first in a local SQLite cache and then through
 * the SDK. Names found by the SDK are written to the cache.
 */
using EVBEBEX.Kobra8NetSdk;
using MelvoNix.Database;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MelvoNix
{
    public partial class Kobra8Integrator
    {
        public class KobraStatusArgs : EventArgs
        {
            public ConnectionStatus Status { get; set; }

            public KobraStatusArgs(ConnectionStatus value)
            {
                this.Status = value;
            }
        }

        public enum ConnectionStatus { Connect, NotAvailable }

        public event EventHandler<KobraStatusArgs> Status;

        private Kobra8Sdk kobraSdk;

        private DbCache LocalDatabaseCache;

        private System.Timers.Timer Timer;

        public ConnectionStatus KobraStatus { get; private set; } = ConnectionStatus.NotAvailable;

        public Kobra8Integrator()
        {
            LocalDatabaseCache = new DbCache(PathCheck.PathData, "BaseKobra8NetSDK.sqlite", Common.SqliteWrapper.SynchronousType.NORMAL, Common.SqliteWrapper.JournalMode.WAL, true);
            kobraSdk = new Kobra8Sdk();
            Timer = new System.Timers.Timer();
            // The first check runs only when the timer first fires after five minutes, or earlier
            // if SetConfig is called.
            Timer.Interval = TimeSpan.FromMinutes(5).TotalMilliseconds;
            Timer.Elapsed += Timer_Elapsed;
            Timer.Enabled = true;
        }

        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The check runs as a separate task, so the Elapsed handler returns at once.
            Task.Factory.StartNew(new Action(UpdateStatus));
        }

        private void UpdateStatus()
        {
            Task.Delay(500).Wait();
            KobraStatus = kobraSdk.TestConnection() ? ConnectionStatus.Connect : ConnectionStatus.NotAvailable;
            // The handler is copied to a local first. If the last subscriber leaves after the null
            // check, the invoke still has a non-null delegate.
            var handler = Status;
            if (handler == null) { return; }
            handler.Invoke(this, new KobraStatusArgs(this.KobraStatus));
        }

        public void SetConfig(string server, string pud)
        {
            kobraSdk.SetNewConfig(server, pud);
            // Calls the timer handler directly so a new configuration is tested at once. The
            // handler ignores both of its arguments, so null is accepted.
            Timer_Elapsed(null, null);
        }

        public string GetName(string object_number, int prefix)
        {
            // The prefix is merged into the number before the lookup. The combined value is the
            // key for both the cache and the SDK.
            object_number = Helper.FullNumber(prefix, object_number);

            var value = LocalDatabaseCache.GetItem(object_number); 

            if (value != null)
            { 
                // A cached name is reused only if it was added today. Otherwise it is deleted and
                // fetched again.
                if (value.TimeAdd.Date != DateTime.Now.Date)
                    LocalDatabaseCache.Delete(value.Index);
                else
                    return value.ObjectName;
            }

            // This line is reached when nothing was cached or when a stale entry has just been
            // deleted.
            value = GetName(object_number);

            if (value != null)
                return value.ObjectName;

            // An empty string means neither the cache nor the SDK gave a name.
            return string.Empty;
        }

        /// <summary>
        /// Asks the SDK for the object. It returns null if nothing comes back, if the returned
        /// number differs from the one asked for, or if any exception is thrown. Otherwise it
        /// caches the name and returns the new entry.
        /// </summary>
        private ItemChacheObject GetName(string o)
        {
            try
            {
                var value = kobraSdk.GetObject(o);
                if (value == null) return null;

                if (!value.number.Equals(o))
                    return null;
                else
                {
                    var item = new ItemChacheObject();
                    item.ObjectNumber = o;
                    item.ObjectName = value.name;
                    // The entry is stored so later calls for the same number can be answered from
                    // the cache.
                    LocalDatabaseCache.Insert(item);
                    return item;
                }
            }
            catch
            {
                return null;
            }    
        }
    }
}
