/*
 * Maps rows of the tbEvents SQLite table to ItemEvent objects through the query helpers inherited
 * from MainDatabase. TableEvents holds the table and column names as static members, and every
 * query here builds its SQL from them. Its static constructor sets those names once, and all
 * instances share them. Reads parse each column's text back into typed fields. Inserts write every
 * field except the index. Deletions go by row index, by connection index or over the whole table.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common.SqliteWrapper;

namespace MelvoNix.Database
{
    public class DbEvents : MainDatabase
    {
        /// <summary>
        /// Passes every setting unchanged to MainDatabase.
        /// </summary>
        public DbEvents(string folder, string file, SynchronousType synchronous, JournalMode journal, bool create)
            : base(folder, file, synchronous, journal, create)
        {
        }

        public class TableEvents : DatabaseStructure
        {
            /// <summary>
            /// The setters are public, so reassigning any of these statics redirects every query in
            /// DbEvents, since the SQL text is rebuilt from them on each call.
            /// </summary>
            public static string TName { get; set; }
            public static DatabaseColumn Index { get; set; }
            public static DatabaseColumn ThreadIndex { get; set; }
            public static DatabaseColumn Time { get; set; }
            public static DatabaseColumn Number { get; set; }
            public static DatabaseColumn Code { get; set; }
            public static DatabaseColumn Section { get; set; }
            public static DatabaseColumn Zone { get; set; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static TableEvents()
            {
                TName = @"tbEvents";

                //Columns array
                Index = new DatabaseColumn(@"_Index", ColumnType.INTEGER, true);
                // The third argument is the column's default value; here it describes the column
                // (the connection the event came from), as every insert gives the value.
                ThreadIndex = new DatabaseColumn(@"_ThreadIndex", ColumnType.INTEGER, @"la conexion de donde viene el evento");
                // Time is kept as text; GetTable and GetItem rely on DateTime.Parse reading back
                // what Insert wrote with DateTime.ToString.
                Time = new DatabaseColumn(@"_Time", ColumnType.TEXT, @"fecha cuando el evento fue resivido");
                Number = new DatabaseColumn(@"_Number", ColumnType.TEXT, @"numero de la central");
                Code = new DatabaseColumn(@"_Code", ColumnType.TEXT);
                Section = new DatabaseColumn(@"_Section", ColumnType.TEXT);
                Zone = new DatabaseColumn(@"_Zone", ColumnType.TEXT);
            }

            /// <summary>
            /// Each instance only copies the shared table name into the inherited TableName; the
            /// static constructor has already run by then, so TName is set.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TableEvents()
            {
                //Columns to table
                TableName = TName;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ItemEvent> GetTable()
        {
            List<ItemEvent> TempEvents = new List<ItemEvent>();
            // Without ORDER BY, rows come back in whatever order SQLite yields them; the using
            // block disposes the reader even if a parse below throws.
            using (var SQLiteReader = ExecuteSelect(string.Concat(@"SELECT * FROM ", TableEvents.TName)))
                while (SQLiteReader.Read())
                {
                    // Every column goes through ToString and then a parse, so a non-numeric index
                    // or an unparseable time throws FormatException and ends the whole read with
                    // no list returned.
                    ItemEvent TempEvent = new ItemEvent
                    {
                        Index = int.Parse(SQLiteReader[TableEvents.Index.ColumnName].ToString()),
                        ThreadIndex = int.Parse(SQLiteReader[TableEvents.ThreadIndex.ColumnName].ToString()),
                        Time = DateTime.Parse(SQLiteReader[TableEvents.Time.ColumnName].ToString()),
                        Number = SQLiteReader[TableEvents.Number.ColumnName].ToString(),
                        Code = SQLiteReader[TableEvents.Code.ColumnName].ToString(),
                        Section = SQLiteReader[TableEvents.Section.ColumnName].ToString(),
                        Zone = SQLiteReader[TableEvents.Zone.ColumnName].ToString()
                    };
                    TempEvents.Add(TempEvent);
                }

            // An empty table gives an empty list, not null.
            return TempEvents;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemEvent GetItem(int index)
        {
            // The index travels as a named parameter, keyed by the bare column name while the SQL
            // refers to it with an @ prefix.
            var SQLiteReader = ExecuteSelect(
                $@"SELECT * FROM {TableEvents.TName} WHERE {TableEvents.Index.ColumnName} = @{TableEvents.Index.ColumnName}",
                new Dictionary<string, dynamic>
                {
                    {TableEvents.Index.ColumnName, index}
                });

            using (SQLiteReader)
                while (SQLiteReader.Read())
                {
                    // Returning inside the loop yields the first matching row only; leaving
                    // through return still disposes the reader.
                    return new ItemEvent
                    {
                        Index = int.Parse(SQLiteReader[TableEvents.Index.ColumnName].ToString()),
                        ThreadIndex = int.Parse(SQLiteReader[TableEvents.ThreadIndex.ColumnName].ToString()),
                        Time = DateTime.Parse(SQLiteReader[TableEvents.Time.ColumnName].ToString()),
                        Number = SQLiteReader[TableEvents.Number.ColumnName].ToString(),
                        Code = SQLiteReader[TableEvents.Code.ColumnName].ToString(),
                        Section = SQLiteReader[TableEvents.Section.ColumnName].ToString(),
                        Zone = SQLiteReader[TableEvents.Zone.ColumnName].ToString()
                    };
                }

            // Reached when no row has that index, so callers must check for null.
            return null;
        }

        /// <summary>
        /// value.Index is not sent, so the stored row's _Index never comes from the caller. Time is
        /// written with DateTime.ToString, which uses the current culture and drops fractions of a
        /// second; for example, 14:05:09.750 is stored as 14:05:09.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Insert(ItemEvent value)
        {
            //values to insert
            Dictionary<string, dynamic> values = new Dictionary<string, dynamic>
            {
                { TableEvents.Time.ColumnName,  value.Time.ToString()},
                { TableEvents.ThreadIndex.ColumnName, value.ThreadIndex},
                { TableEvents.Number.ColumnName, value.Number},
                { TableEvents.Code.ColumnName, value.Code},
                { TableEvents.Section.ColumnName, value.Section},
                { TableEvents.Zone.ColumnName, value.Zone}
            };

            // The result of ExecuteInsert is returned as is.
            return ExecuteInsert(TableEvents.TName, values);
        }

        /// <summary>
        /// Removes every row whose _ThreadIndex equals the argument, which may match many rows or
        /// none; despite its name, the argument is compared with the connection column, not _Index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DeleteWithThread(int index)
        {
            return ExecuteNonQuery(
                $@"DELETE FROM {TableEvents.TName} WHERE {TableEvents.ThreadIndex.ColumnName} = @{TableEvents.ThreadIndex.ColumnName}",
                new Dictionary<string, dynamic>
                {
                    {TableEvents.ThreadIndex.ColumnName, index}
                });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Delete(int index)
        {
            // Same parameter pattern as GetItem; the bool is whatever ExecuteNonQuery reports.
            return ExecuteNonQuery(
                $@"DELETE FROM {TableEvents.TName} WHERE {TableEvents.Index.ColumnName} = @{TableEvents.Index.ColumnName}",
                new Dictionary<string, dynamic>
                {
                    {TableEvents.Index.ColumnName, index}
                });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DeleteAll()
        {
            // With no WHERE clause, every row of tbEvents is removed, while the table itself
            // remains.
            return ExecuteNonQuery($@"DELETE FROM {TableEvents.TName}");
        }
    }
}
