namespace Common.SqliteWrapper
{
    public enum ColumnType
    {
        INTEGER,
        TEXT,
        VARCHAR,
        BOOL
    }

    public enum SynchronousType
    {
        OFF,
        NORMAL
    }

    public enum JournalMode
    {
        DELETE,
        Memory,
        WAL
    }

    /// <summary>
    /// A column of a table: its name and type, and either the primary-key flag or a default
    /// value.
    /// </summary>
    public class DatabaseColumn
    {
        public DatabaseColumn(string name, ColumnType type)
        {
            ColumnName = name;
            Type = type;
        }

        public DatabaseColumn(string name, ColumnType type, bool primaryKey) : this(name, type)
        {
            PrimaryKey = primaryKey;
        }

        public DatabaseColumn(string name, ColumnType type, string defaultValue) : this(name, type)
        {
            DefaultValue = defaultValue;
        }

        public string ColumnName { get; }

        public ColumnType Type { get; }

        public bool PrimaryKey { get; }

        public string DefaultValue { get; }
    }

    /// <summary>
    /// A table of a MainDatabase: a class nested in it names the table in TableName, lists the
    /// columns as its static DatabaseColumn properties, and may give a FirstQuery to run once,
    /// when the table is created.
    /// </summary>
    public class DatabaseStructure
    {
        public string TableName { get; set; }

        public string FirstQuery { get; set; }
    }
}
