/*
 * Caches items by number in one SQLite table, using the base class's query helpers. GetItem
 * selects by number and maps the first matching row into an ItemChacheObject. Insert writes
 * number, name and add time as text, and Delete removes a row by its idx value. TableChache
 * supplies the table and column names that these queries and parameter dictionaries use.
 */
using Common.SqliteWrapper;
using System;
using System.Data.SQLite;
using System.Windows.Forms;

namespace MelvoNix.Database
{
    public class DbCache : MainDatabase
    {
        public DbCache(string folder, string file, SynchronousType synchronous, JournalMode journal, bool create)
            : base(folder, file, synchronous, journal, create)
        {
        }

        public ItemChacheObject GetItem(string number)
        {
            ItemChacheObject item = null;
            // The parameter key is the column name, which must match the @number placeholder in
            // the query text.
            SQLiteDataReader reader = ExecuteSelect("SELECT * FROM " + TableChache.TName + " WHERE number=@number", new System.Collections.Generic.Dictionary<string, object>()
            {
                { TableChache.Number.ColumnName, number}
            });

            try
            {
                // Only the first matching row is mapped, then the loop breaks; when nothing
                // matches, null is returned.
                while (reader.Read())
                {
                    ItemChacheObject i = new ItemChacheObject();
                    i.Index = int.Parse(reader[TableChache.Index.ColumnName].ToString());
                    i.ObjectNumber = reader[TableChache.Number.ColumnName].ToString();
                    i.ObjectName = reader[TableChache.Name.ColumnName].ToString();
                    // This parses the text that Insert wrote with DateTime.ToString(), so the
                    // round trip relies on the same current culture for writing and reading.
                    i.TimeAdd = DateTime.Parse(reader[TableChache.TimeAdd.ColumnName].ToString());
                    item = i;
                    break;
                }
            }
            finally { if (reader != null) reader.Dispose(); }
            return item;
        }
        public int Insert(ItemChacheObject value)
        {
            // Index is left out, so the stored row gets idx without it coming from this object.
            System.Collections.Generic.Dictionary<string, object> cache = new System.Collections.Generic.Dictionary<string, object>()
            {
                { TableChache.Number.ColumnName, value.ObjectNumber.ToString() },
                { TableChache.Name.ColumnName, value.ObjectName },
                { TableChache.TimeAdd.ColumnName, value.TimeAdd.ToString() }
            };
            return ExecuteInsert(TableChache.TName, cache);
        }
        public bool Delete(int index)
        {
            return ExecuteNonQuery("DELETE FROM " + TableChache.TName + " WHERE idx=@index", new System.Collections.Generic.Dictionary<string, object>
            {
                { "index", index }
            });
        }
        public class TableChache : DatabaseStructure
        {
            public static string TName { get; set; } = "tblCache";
            public static DatabaseColumn Index { get; set; } = new DatabaseColumn("idx", ColumnType.INTEGER, true);
            public static DatabaseColumn Number { get; set; } = new DatabaseColumn("number", ColumnType.TEXT);
            public static DatabaseColumn Name { get; set; } = new DatabaseColumn("name", ColumnType.TEXT);
            public static DatabaseColumn TimeAdd { get; set; } = new DatabaseColumn("timeadd", ColumnType.TEXT);
            public TableChache() : base()
            {
                // The instance takes the shared static table name.
                TableName = TName;
            }
        }
    }
}
