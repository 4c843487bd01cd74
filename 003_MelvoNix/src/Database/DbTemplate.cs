/*
 * Maps the rows of one SQLite table to ItemTemplate objects and back, through the query helpers
 * inherited from MainDatabase. GetTable reads every row and GetItem reads the first row matching
 * an index. Insert, Update and Delete write through parameter dictionaries keyed by column name.
 * Table and column names come from static properties of the nested TableTemplate, which its static
 * constructor fills before first use. Values are kept as text: EventType through ToString and
 * ItemTemplate.TypeParse, AutoSend through bool.ToString and bool.Parse.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using Common.SqliteWrapper;
using Localization;
using MelvoNix.Database;
using MelvoNix.Properties;

namespace MelvoNix.Database
{
    public class DbTemplate : MainDatabase
    {
        /// <summary>
        /// All settings go unchanged to MainDatabase, which decides what create does.
        /// </summary>
        public DbTemplate(string folder, string file, SynchronousType synchronous, JournalMode journal, bool create)
            : base(folder, file, synchronous, journal, create)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ItemTemplate> GetTable()
        {
            List<ItemTemplate> value = new List<ItemTemplate>();
            // The query is a StringTable fragment followed directly by the table name, with no
            // parameters; the using block disposes the reader even if parsing a row throws.
            using (SQLiteDataReader data = base.ExecuteSelect(StringTable.GetString(10498) + TableTemplate.TName))
            {
                while (data.Read())
                {
                    // Every cell is read through ToString, so a null cell becomes an empty string,
                    // and int.Parse or bool.Parse then throws a FormatException instead of
                    // skipping the row.
                    ItemTemplate temp = new ItemTemplate
                    {
                        Index = int.Parse(data[MelvoNix.Database.DbTemplate.TableTemplate.Index.ColumnName].ToString()),
                        Code = data[MelvoNix.Database.DbTemplate.TableTemplate.Code.ColumnName].ToString(),
                        Name = data[MelvoNix.Database.DbTemplate.TableTemplate.Name.ColumnName].ToString(),
                        EventType = ItemTemplate.TypeParse(data[MelvoNix.Database.DbTemplate.TableTemplate.Type.ColumnName].ToString()),
                        AutoSend = bool.Parse(data[MelvoNix.Database.DbTemplate.TableTemplate.AutoSend.ColumnName].ToString()),
                    };

                    value.Add(temp);
                }
            }
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemTemplate GetItem(int index)
        {
            ItemTemplate value = null;
            // The index is bound as a parameter named after the Index column, and the trailing
            // fragment follows the table name.
            using (SQLiteDataReader data = base.ExecuteSelect(
                StringTable.GetString(10498) + TableTemplate.TName + StringTable.GetString(10624),
                new Dictionary<string, object> { { TableTemplate.Index.ColumnName, index } }))
            {
                // The break below stops after the first row read, so the method returns null when
                // nothing matches.
                while (data.Read())
                {
                    value = new ItemTemplate
                    {
                        Index = int.Parse(data[TableTemplate.Index.ColumnName].ToString()),
                        Code = data[TableTemplate.Code.ColumnName].ToString(),
                        Name = data[TableTemplate.Name.ColumnName].ToString(),
                        EventType = ItemTemplate.TypeParse(data[TableTemplate.Type.ColumnName].ToString()),
                    };
                    // AutoSend is assigned after the initializer but ends the same as in GetTable.
                    value.AutoSend = bool.Parse(data[TableTemplate.AutoSend.ColumnName].ToString());
                    break;
                }
            }
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Insert(ItemTemplate value)
        {
            // Index is left out of the values, so value.Index is not written and the returned int
            // comes straight from ExecuteInsert.
            Dictionary<string, object> param = new Dictionary<string, object>
            {
                { TableTemplate.Code.ColumnName, value.Code },
                { TableTemplate.Name.ColumnName, value.Name },
                { TableTemplate.Type.ColumnName, value.EventType.ToString() },
                { TableTemplate.AutoSend.ColumnName, value.AutoSend.ToString() },
            };

            return base.ExecuteInsert(TableTemplate.TName, param);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Update(ItemTemplate value)
        {
            string query;
            Dictionary<string, object> param;
            param = new Dictionary<string, object>
            {
                { TableTemplate.Code.ColumnName, value.Code },
                { TableTemplate.Name.ColumnName, value.Name },
                { TableTemplate.Type.ColumnName, value.EventType.ToString() },
                { TableTemplate.AutoSend.ColumnName, value.AutoSend.ToString() },
            };
            // The statement is generated while param holds only the four data columns, with Index
            // named separately as the key column.
            query = base.GenerateQueryUpdate(TableTemplate.TName, param, new string[] { TableTemplate.Index.ColumnName });
            // Index is added only now, so the generator never sees it among the columns to set.
            // Here it is bound as a string, while GetItem and Delete bind it as an int.
            param.Add(TableTemplate.Index.ColumnName, value.Index.ToString());
            return base.ExecuteNonQuery(query, param);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Delete(int index)
        {
            // This uses the same trailing fragment and Index parameter as GetItem, and it returns
            // whatever bool ExecuteNonQuery reports.
            return base.ExecuteNonQuery(StringTable.GetString(10596) + TableTemplate.TName + StringTable.GetString(10624),
                new Dictionary<string, object> { { TableTemplate.Index.ColumnName, index } });
        }

        /// <summary>
        /// Describes the table's schema; its static properties hide the DatabaseStructure members
        /// of the same names.
        /// </summary>
        public class TableTemplate : DatabaseStructure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            static TableTemplate()
            {
                // This runs before any static member is first read, so every method above finds
                // the names already set.
                TName = StringTable.GetString(11140);
                Index = new DatabaseColumn("Index", Common.SqliteWrapper.ColumnType.INTEGER, true);
                Code = new DatabaseColumn("Code", Common.SqliteWrapper.ColumnType.VARCHAR);
                Name = new DatabaseColumn("Name", Common.SqliteWrapper.ColumnType.VARCHAR);
                Type = new DatabaseColumn("Type", Common.SqliteWrapper.ColumnType.VARCHAR);
                // The default "False" matches the text bool.ToString produces for AutoSend in
                // Insert and Update.
                AutoSend = new DatabaseColumn("AutoSend", Common.SqliteWrapper.ColumnType.BOOL, "False");
            }

            /// <summary>
            /// Nazwa tabeli
            /// </summary>
            public static new string TName { get; set; }
            /// <summary>
            /// Kolumna "Index" - Int - Unikalny kod bazodanowy
            /// </summary>
            public static new DatabaseColumn Index { get; set; }
            /// <summary>
            /// Kolumna "Code" - Varchar - Kod kategorii
            /// </summary>
            public static new DatabaseColumn Code { get; set; }
            /// <summary>
            /// Kolumna "Name"- Varchar - Nazwa kategorii
            /// </summary>
            public static new DatabaseColumn Name { get; set; }
            /// <summary>
            /// Kolumna "Type" - Varchar - Typ zdarzenia
            /// </summary>
            public static new DatabaseColumn Type { get; set; }
            /// <summary>
            /// Kolumna "AutoSend" - Bool - Czy kategoria ma być automatycznie wysyłana
            /// </summary>
            public static new DatabaseColumn AutoSend { get; set; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public TableTemplate() : base()
            {
                // Copies the static table name into the instance, and loads FirstQuery from the
                // resources under a key taken from StringTable.
                TableName = TName;
                FirstQuery = MelvoNix.Properties.Resources.ResourceManager.GetString(StringTable.GetString(10202));
            }

        }
    }
}
