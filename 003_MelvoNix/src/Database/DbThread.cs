/*
 * Reads and writes the thread table through the query helpers inherited from MainDatabase,
 * building each statement from the names held in TableThread. Rows come back as ItemThread
 * objects, and their integer fields are parsed from the stored values. Writes turn Port and Prefix
 * into strings before they are passed as parameters. The constructor only forwards its settings to
 * the base class.
 */
using EVBEBEX.Buffers;

using Common.Settings;
using Common.SqliteWrapper;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace MelvoNix.Database
{
    public partial class DbThread : MainDatabase
    {
        public DbThread(string folder, string file, SynchronousType synchronous, JournalMode journal, bool create)
            : base(folder, file, synchronous, journal, create)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ItemThread> GetTable()
        {
            List<ItemThread> result = new List<ItemThread>();

            // Reads every row with no ORDER BY, so the list follows the order SQLite returns, and
            // an empty table yields an empty list; a stored Index, Port or Prefix that is not an
            // integer string makes int.Parse throw.
            using (SQLiteDataReader reader = ExecuteSelect("SELECT * FROM " + TableThread.TName))
            {
                while (reader.Read())
                {
                    ItemThread item = new ItemThread
                    {
                        Index = int.Parse(reader[TableThread.Index.ColumnName].ToString()),
                        Name = reader[TableThread.Name.ColumnName].ToString(),
                        Port = int.Parse(reader[TableThread.Port.ColumnName].ToString()),
                        Prefix = int.Parse(reader[TableThread.Prefix.ColumnName].ToString())
                    };

                    result.Add(item);
                }
            }

            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ItemThread GetItem(int index)
        {
            // Stays null when no row matches the index, so callers must check the result for null.
            ItemThread result = null;

            // The index is bound as the named parameter @Index, not pasted into the text; only
            // table and column names are concatenated.
            using (SQLiteDataReader reader = ExecuteSelect("SELECT * FROM " + TableThread.TName + " WHERE " + TableThread.Index.ColumnName + " = @" + TableThread.Index.ColumnName, new Dictionary<string, object> { { TableThread.Index.ColumnName, index } }))
            {
                while (reader.Read())
                {
                    ItemThread item = new ItemThread();
                    item.Index = int.Parse(reader[TableThread.Index.ColumnName].ToString());
                    item.Name = reader[TableThread.Name.ColumnName].ToString();
                    item.Port = int.Parse(reader[TableThread.Port.ColumnName].ToString());
                    item.Prefix = int.Parse(reader[TableThread.Prefix.ColumnName].ToString());

                    result = item;

                    // Stops after the first row, so if several rows share an index only the first
                    // one returned is used.
                    break;
                }
            }

            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Insert(ItemThread value)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            // Index is left out of the values, so value.Index plays no part in the insert; the
            // returned int is whatever ExecuteInsert reports.
            values.Add(TableThread.Name.ColumnName, value.Name);
            values.Add(TableThread.Port.ColumnName, value.Port.ToString());
            values.Add(TableThread.Prefix.ColumnName, value.Prefix.ToString());

            return ExecuteInsert(TableThread.TName, values);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Update(ItemThread value)
        {
            Dictionary<string, object> values;

            values = new Dictionary<string, object>();
            values.Add(TableThread.Name.ColumnName, value.Name);
            values.Add(TableThread.Port.ColumnName, value.Port.ToString());
            values.Add(TableThread.Prefix.ColumnName, value.Prefix.ToString());

            // The query text is built from the three set columns plus Index as the key name. Index
            // is added to the dictionary only afterwards, so it supplies the WHERE parameter
            // without being among the columns that are set.
            string queryExecute = GenerateQueryUpdate(TableThread.TName, values, new string[] { TableThread.Index.ColumnName });

            values.Add(TableThread.Index.ColumnName, value.Index.ToString());

            return ExecuteNonQuery(queryExecute, values);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Delete(int index)
        {
            // Deletes by the bound index and returns the bool from ExecuteNonQuery unchanged.
            return ExecuteNonQuery("DELETE FROM " + TableThread.TName + " WHERE " + TableThread.Index.ColumnName + " = @" + TableThread.Index.ColumnName, new Dictionary<string, object> { { TableThread.Index.ColumnName, index } });
        }
    }
}
