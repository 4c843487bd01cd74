/*
 * Describes the thread table for DbThread. The static constructor fills the shared table name and
 * four column descriptors once, and each instance copies that name into its inherited TableName.
 * DbThread builds its SQL text and reader keys from these static members.
 */
using EVBEBEX.Buffers;

using Common.Settings;
using Common.SqliteWrapper;
using System;
using System.Data.SQLite;

namespace MelvoNix.Database
{
    public partial class DbThread
    {
        public class TableThread : DatabaseStructure
        {
            public static string TName { get; set; }

            public static DatabaseColumn Index { get; set; }
            public static DatabaseColumn Name { get; set; }
            public static DatabaseColumn Port { get; set; }
            public static DatabaseColumn Prefix { get; set; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static TableThread()
            {
                TName = "Thread";
                // All four columns are declared TEXT, so DbThread turns Port and Prefix into
                // strings on write and parses Index, Port and Prefix back with int.Parse on read.
                Index = new DatabaseColumn("Index", ColumnType.TEXT, true);
                Name = new DatabaseColumn("Name", ColumnType.TEXT);
                Port = new DatabaseColumn("Port", ColumnType.TEXT);
                Prefix = new DatabaseColumn("Prefix", ColumnType.TEXT);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TableThread()
            {
                // Set table name
                this.TableName = TName;
            }
        }
    }
}
