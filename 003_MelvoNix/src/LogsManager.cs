/*
 * Gives shared access, through Instance, to a log database file in the data folder. Messages are
 * written as new timestamped entries, and entries are read back by a date string.
 */
using MelvoNix.Database;
using System.Collections.Generic;
using Common.SqliteWrapper;
namespace MelvoNix
{
    public partial class LogsManager
    {
        private static LogsManager me;

        private DbLogs logDatabase;

        public static LogsManager Instance
        {
            get
            {
                // The instance is created on the first access, and every later access reuses it.
                return me ?? (me = new LogsManager());
            }
        }

        public LogsManager()
        {
            logDatabase = new DbLogs(PathCheck.PathData, "Logs.db3", SynchronousType.NORMAL, JournalMode.DELETE, true);
        }

        public List<ItemLogs> GetLogs(string date)
        {
            // A null result from the database is turned into an empty list, so callers can loop
            // over the result without checking for null.
            return logDatabase.GetTable(date) ?? new List<ItemLogs>();
        }

        public void WriteLog(string value)
        {
            logDatabase.Insert(new ItemLogs(value));
        }
    }
}
