using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Common.SqliteWrapper
{
    /// <summary>
    /// One SQLite file and the tables its nested DatabaseStructure classes describe. Every call
    /// opens its own connection; values always go in as parameters named after their keys.
    /// </summary>
    public class MainDatabase
    {
        readonly string connectionString;

        readonly string pragmas;

        /// <summary>
        /// With create, the file and any missing table are created.
        /// </summary>
        public MainDatabase(string folder, string file, SynchronousType synchronous, JournalMode journal, bool create)
        {
            connectionString = new SQLiteConnectionStringBuilder { DataSource = Path.Combine(folder, file), FailIfMissing = !create }.ToString();
            pragmas = $"PRAGMA synchronous = {synchronous}; PRAGMA journal_mode = {journal};";
            if (create)
            {
                foreach (var type in GetType().GetNestedTypes().Where(t => typeof(DatabaseStructure).IsAssignableFrom(t)))
                    CreateTable((DatabaseStructure)Activator.CreateInstance(type), type);
            }
        }

        /// <summary>
        /// The rows the query gives; disposing the reader closes its connection.
        /// </summary>
        public SQLiteDataReader ExecuteSelect(string sql, Dictionary<string, object> values = null)
        {
            var connection = Open();
            try
            {
                return Command(connection, sql, values).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        /// <summary>
        /// The new row's id, or -1 when the row could not be stored.
        /// </summary>
        public int ExecuteInsert(string table, Dictionary<string, object> values)
        {
            var sql = $"INSERT INTO {Quote(table)} ({string.Join(", ", values.Keys.Select(Quote))}) VALUES ({string.Join(", ", values.Keys.Select(k => "@" + k))})";
            try
            {
                using (var connection = Open())
                {
                    Command(connection, sql, values).ExecuteNonQuery();
                    return (int)connection.LastInsertRowId;
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Whether the statement ran.
        /// </summary>
        public bool ExecuteNonQuery(string sql, Dictionary<string, object> values = null)
        {
            try
            {
                using (var connection = Open())
                    Command(connection, sql, values).ExecuteNonQuery();
                return true;
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// An UPDATE of the table that sets each column of values and finds the row by the key
        /// columns; the caller adds the keys' values before running it.
        /// </summary>
        public string GenerateQueryUpdate(string table, Dictionary<string, object> values, string[] keyColumns)
        {
            return $"UPDATE {Quote(table)} SET {string.Join(", ", values.Keys.Select(k => Quote(k) + " = @" + k))} WHERE {string.Join(" AND ", keyColumns.Select(k => Quote(k) + " = @" + k))}";
        }

        SQLiteConnection Open()
        {
            var connection = new SQLiteConnection(connectionString);
            connection.Open();
            using (var command = new SQLiteCommand(pragmas, connection))
                command.ExecuteNonQuery();
            return connection;
        }

        static SQLiteCommand Command(SQLiteConnection connection, string sql, Dictionary<string, object> values)
        {
            var command = new SQLiteCommand(sql, connection);
            foreach (var value in values ?? new Dictionary<string, object>())
                command.Parameters.AddWithValue("@" + value.Key, value.Value);
            return command;
        }

        /// <summary>
        /// A primary key is the table's row id, whatever type it names: ExecuteInsert gives that id
        /// back and the tables find their rows by it.
        /// </summary>
        void CreateTable(DatabaseStructure table, Type type)
        {
            var columns = type.GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(DatabaseColumn))
                .Select(p => (DatabaseColumn)p.GetValue(null))
                .OrderBy(c => !c.PrimaryKey)
                .Select(c => Quote(c.ColumnName) + (c.PrimaryKey ? " INTEGER PRIMARY KEY AUTOINCREMENT" : " " + c.Type)
                    + (c.DefaultValue == null ? "" : " DEFAULT '" + c.DefaultValue.Replace("'", "''") + "'"));
            using (var connection = Open())
            {
                var exists = Command(connection, "SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = @name",
                    new Dictionary<string, object> { { "name", table.TableName } }).ExecuteScalar();
                if (Convert.ToInt32(exists) > 0)
                    return;
                Command(connection, $"CREATE TABLE {Quote(table.TableName)} ({string.Join(", ", columns)})", null).ExecuteNonQuery();
                if (!string.IsNullOrEmpty(table.FirstQuery))
                    Command(connection, table.FirstQuery, null).ExecuteNonQuery();
            }
        }

        static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
