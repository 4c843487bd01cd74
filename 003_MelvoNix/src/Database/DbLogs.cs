/*
 * Stores log entries in a SQLite table named Logs and reads them back one day at a time, using the
 * base class's ExecuteInsert and ExecuteSelect. Insert splits an item's timestamp into separate
 * date and time text columns, and GetTable joins those two columns again to rebuild the timestamp.
 * The nested TableLogs type holds the table name and the column definitions in static properties
 * that its static constructor fills in.
 */
using System;
using System.Collections.Generic;
using Common.SqliteWrapper;

namespace MelvoNix
{
    namespace Database
    {
        public class DbLogs : MainDatabase
        {
            public DbLogs(string folder, string file, SynchronousType synchronous, JournalMode journal, bool create)
                : base(folder, file, synchronous, journal, create)
            {
            }

            /// <summary>
            /// The match is exact text equality on the date column, so the argument must be
            /// formatted like the stored dates; if no row matches, an empty list is returned.
            /// </summary>
            public List<ItemLogs> GetTable(string date)
            {
                List<ItemLogs> list = new List<ItemLogs>();

                string query = "SELECT * FROM " + TableLogs.TName + " WHERE date=@date;";

                Dictionary<string, object> parameters = new Dictionary<string, object>();
                // The key is the column name "date", which is the same name as the @date
                // placeholder in the query.
                parameters.Add((TableLogs.Date.ColumnName), date);

                using (var reader = ExecuteSelect(query, parameters))
                {
                    while (reader.Read())
                    {
                        // If a row's joined date and time do not fit the exact format, ParseExact
                        // throws and the whole read stops, with no partial list returned.
                        ItemLogs item = new ItemLogs
                        {
                            Index = int.Parse(reader[TableLogs.Index.ColumnName].ToString()),
                            // Read back in the forms ItemLogs writes, whatever the culture.
                            Date = DateTime.ParseExact(reader[TableLogs.Date.ColumnName].ToString() + " " + reader[TableLogs.Time.ColumnName].ToString(), "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
                            Message = reader[TableLogs.Message.ColumnName].ToString(),
                        };
                        list.Add(item);
                    }
                }
                return list;
            }

            public int Insert(ItemLogs value)
            {
                // Index is left out, so the item's own Index value is never written.
                Dictionary<string, object> parameters = new Dictionary<string, object>()
                {
                    { TableLogs.Date.ColumnName, value.GetDate() },
                    { TableLogs.Time.ColumnName, value.GetTime() },
                    { TableLogs.Message.ColumnName, value.Message },
                };
                return ExecuteInsert(TableLogs.TName, parameters);
            }

            public class TableLogs : DatabaseStructure
            {
                public static string TName { get; set; }
                public static DatabaseColumn Index { get; set; }
                public static DatabaseColumn Date { get; set; }
                public static DatabaseColumn Time { get; set; }
                public static DatabaseColumn Message { get; set; }

                public TableLogs()
                {
                    // The static constructor has already run by this point, so every instance gets
                    // the name "Logs".
                    TableName = TName;
                }

                static TableLogs()
                {
                    TName = "Logs";
                    Index = new DatabaseColumn("index", ColumnType.INTEGER, true);
                    Date = new DatabaseColumn("date", ColumnType.TEXT, "DATETIME DEFAULT CURRENT_DATE");
                    Time = new DatabaseColumn("time", ColumnType.TEXT);
                    Message = new DatabaseColumn("message", ColumnType.TEXT);
                }
            }
        }
    }
}
