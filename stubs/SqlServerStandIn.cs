// Stand-in for SQL Server: SQL Server cannot run here, so RelaxDataContext talks to MariaDB.
// LINQ to SQL writes T-SQL only; this DbConnection hands each command on to MySqlConnector after
// rewriting the T-SQL LINQ to SQL emits into MariaDB SQL ([x] names, TOP, CONVERT, SCOPE_IDENTITY,
// the INSERT/SELECT batch). Every DataContext opened inside one TransactionScope shares one
// physical connection, as the business layer runs several DAOs in one scope.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Transaction = System.Transactions.Transaction;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class SqlServerConnection : DbConnection
    {
        static readonly Dictionary<string, MySqlConnection> Shared = new Dictionary<string, MySqlConnection>();
        readonly MySqlConnection _own;
        readonly string _connectionString;
        MySqlConnection _shared;

        public SqlServerConnection(string connectionString)
        {
            _connectionString = connectionString;
            _own = new MySqlConnection(connectionString);
        }

        static string _configured;

        /// <summary>The connection RelaxDataContext() uses: Web.config's RELAXConnectionString. Read once: outside a
        /// web host (the tests), Mono's first HttpUtility.HtmlDecode swaps in the web configuration, which lacks it.</summary>
        public static SqlServerConnection Create()
        {
            return new SqlServerConnection(_configured ?? (_configured = ConfigurationManager.ConnectionStrings["RELAXConnectionString"].ConnectionString));
        }

        internal MySqlConnection Current { get { return _shared ?? _own; } }
        /// <summary>
        /// A new connection string is ignored, where SqlConnection takes one while closed.
        /// </summary>
        public override string ConnectionString { get { return _connectionString; } set { } }
        public override string Database { get { return Current.Database; } }
        public override string DataSource { get { return Current.DataSource; } }
        // LINQ to SQL picks its SQL dialect from this: SQL Server 2008.
        public override string ServerVersion { get { return "10.50.0000"; } }
        public override ConnectionState State { get { return _shared != null ? ConnectionState.Open : _own.State; } }
        public override void ChangeDatabase(string databaseName) { Current.ChangeDatabase(databaseName); }

        public override void Open()
        {
            var tx = Transaction.Current;
            if (tx == null) { _own.Open(); return; }
            string key = tx.TransactionInformation.LocalIdentifier;
            lock (Shared)
            {
                if (!Shared.TryGetValue(key, out _shared))
                {
                    var conn = new MySqlConnection(_connectionString);
                    conn.Open();
                    Shared[key] = conn;
                    _shared = conn;
                    tx.TransactionCompleted += (s, e) => { lock (Shared) Shared.Remove(key); conn.Dispose(); };
                }
            }
        }

        public override void Close()
        {
            // A shared connection is only let go here and stays open until its transaction
            // completes, where SqlConnection.Close closes the connection.
            if (_shared != null) _shared = null; else _own.Close();
        }

        public override void EnlistTransaction(Transaction transaction)
        {
            // Does nothing while on a shared connection, where SqlConnection enlists in the given
            // transaction.
            if (_shared == null) _own.EnlistTransaction(transaction);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return new SqlServerTransaction(this, Current.BeginTransaction(isolationLevel)); }
        protected override DbCommand CreateDbCommand() { return new SqlServerCommand(this); }
        protected override void Dispose(bool disposing) { if (disposing) { _shared = null; _own.Dispose(); } base.Dispose(disposing); }
    }

    /// <summary>A MariaDB transaction that names the stand-in as its connection, as LINQ to SQL checks.</summary>
    public sealed class SqlServerTransaction : DbTransaction
    {
        readonly SqlServerConnection _conn;
        internal readonly MySqlTransaction Inner;

        public SqlServerTransaction(SqlServerConnection conn, MySqlTransaction inner) { _conn = conn; Inner = inner; }
        protected override DbConnection DbConnection { get { return _conn; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    public sealed class SqlServerCommand : DbCommand
    {
        readonly SqlServerConnection _conn;
        readonly MySqlCommand _inner = new MySqlCommand();
        SqlServerTransaction _tx;

        public SqlServerCommand(SqlServerConnection conn) { _conn = conn; }
        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return _inner.CommandTimeout; } set { _inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return _inner.CommandType; } set { _inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return _inner.UpdatedRowSource; } set { _inner.UpdatedRowSource = value; } }
        /// <summary>
        /// Setting the connection is ignored, so the command always runs on the one that created
        /// it, where SqlCommand.Connection can be reassigned.
        /// </summary>
        protected override DbConnection DbConnection { get { return _conn; } set { } }
        protected override DbParameterCollection DbParameterCollection { get { return _inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return _tx; } set { _tx = (SqlServerTransaction)value; } }
        public override void Cancel() { _inner.Cancel(); }
        protected override DbParameter CreateDbParameter() { return _inner.CreateParameter(); }
        /// <summary>
        /// Does nothing, where SqlCommand.Prepare prepares the command on the server.
        /// </summary>
        public override void Prepare() { }

        MySqlCommand Ready()
        {
            _inner.Connection = _conn.Current;
            _inner.Transaction = _tx == null ? null : _tx.Inner;
            _inner.CommandText = CommandType == CommandType.Text ? TSql.ToMariaDb(CommandText) : CommandText;
            return _inner;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // The behavior flags are ignored, where SqlCommand honours them (CloseConnection,
            // SequentialAccess, SingleRow and the rest).
            using (var reader = Ready().ExecuteReader())
                return new BufferedReader(reader);
        }
        public override int ExecuteNonQuery() { return Ready().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Ready().ExecuteScalar(); }
        protected override void Dispose(bool disposing) { if (disposing) _inner.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>Rewrites the T-SQL that LINQ to SQL emits into MariaDB SQL.</summary>
    public static class TSql
    {
        static readonly Regex Name = new Regex(@"(?:\[dbo\]\.)?\[([^\]]+)\]");
        static readonly Regex Insert = new Regex(@"^(\s*INSERT\s[\s\S]*?\))(\s*SELECT\s)");

        public static string ToMariaDb(string sql)
        {
            sql = Name.Replace(sql, m => "`" + m.Groups[1].Value.ToLowerInvariant() + "`");
            sql = sql.Replace("SCOPE_IDENTITY()", "LAST_INSERT_ID()");
            sql = Converts(sql);
            sql = Tops(sql);
            return Insert.Replace(sql, "$1;$2");
        }

        static int Close(string s, int open)
        {
            int depth = 0;
            for (int i = open; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')' && --depth == 0) return i;
            }
            return s.Length;
        }

        // CONVERT(Type,expr) -> CAST(expr AS type), innermost first
        static string Converts(string s)
        {
            int at;
            while ((at = s.LastIndexOf("CONVERT(", StringComparison.Ordinal)) >= 0)
            {
                int open = at + 7, close = Close(s, open), comma = s.IndexOf(',', open);
                string type = s.Substring(open + 1, comma - open - 1).Trim();
                string expr = s.Substring(comma + 1, close - comma - 1);
                s = s.Substring(0, at) + "CAST(" + expr + " AS " + CastType(type) + ")" + s.Substring(close + 1);
            }
            return s;
        }

        static string CastType(string type)
        {
            string t = type.ToUpperInvariant();
            if (t.StartsWith("DECIMAL")) return type;
            if (t.Contains("INT")) return "SIGNED";
            if (t == "BIT") return "UNSIGNED";
            if (t == "FLOAT") return "DOUBLE";
            if (t.StartsWith("DATE")) return "DATETIME";
            return "CHAR";
        }

        // SELECT [DISTINCT] TOP (n) ... -> SELECT [DISTINCT] ... LIMIT n, at the end of that SELECT
        static string Tops(string s)
        {
            Match m;
            while ((m = Regex.Match(s, @"(SELECT\s+(?:DISTINCT\s+)?)TOP \((\d+)\)\s*")).Success)
            {
                int depth = 0, end = s.Length;
                for (int i = m.Index + m.Length; i < s.Length; i++)
                {
                    if (s[i] == '(') depth++;
                    else if (s[i] == ')' && depth-- == 0) { end = i; break; }
                }
                s = s.Substring(0, end) + " LIMIT " + m.Groups[2].Value + s.Substring(end);
                s = s.Substring(0, m.Index) + m.Groups[1].Value + s.Substring(m.Index + m.Length);
            }
            return s;
        }
    }

    /// <summary>
    /// The whole result read into memory (another DataContext may use the shared connection while
    /// this one is enumerated), with typed getters that convert (a BIGINT read as decimal, ...).
    /// </summary>
    public sealed class BufferedReader : DbDataReader
    {
        static readonly IFormatProvider Inv = CultureInfo.InvariantCulture;
        readonly List<string> _names = new List<string>();
        readonly List<Type> _types = new List<Type>();
        readonly List<object[]> _rows = new List<object[]>();
        readonly int _affected;
        int _row = -1;
        bool _closed;

        public BufferedReader(DbDataReader r)
        {
            // Leading result sets without columns are skipped, and only the first one with columns
            // is kept. NextResult below therefore always gives false, where SqlDataReader moves on
            // to the next set.
            while (r.FieldCount == 0 && r.NextResult()) { }
            for (int i = 0; i < r.FieldCount; i++) { _names.Add(r.GetName(i)); _types.Add(r.GetFieldType(i)); }
            while (r.FieldCount > 0 && r.Read()) { var v = new object[r.FieldCount]; r.GetValues(v); _rows.Add(v); }
            _affected = r.RecordsAffected;
        }

        object V(int i) { return _rows[_row][i]; }
        public override object this[int i] { get { return V(i); } }
        public override object this[string name] { get { return V(GetOrdinal(name)); } }
        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return _names.Count; } }
        public override bool HasRows { get { return _rows.Count > 0; } }
        public override bool IsClosed { get { return _closed; } }
        public override int RecordsAffected { get { return _affected; } }
        /// <summary>
        /// A value of another type is converted here, where SqlDataReader throws
        /// InvalidCastException.
        /// </summary>
        public override bool GetBoolean(int i) { return Convert.ToBoolean(V(i), Inv); }
        public override byte GetByte(int i) { return Convert.ToByte(V(i), Inv); }
        public override long GetBytes(int i, long offset, byte[] buffer, int at, int length)
        {
            var b = (byte[])V(i);
            if (buffer == null) return b.Length;
            int n = (int)Math.Max(0, Math.Min(length, b.Length - offset));
            Array.Copy(b, offset, buffer, at, n);
            return n;
        }
        public override char GetChar(int i) { return Convert.ToChar(V(i), Inv); }
        public override long GetChars(int i, long offset, char[] buffer, int at, int length)
        {
            var c = GetString(i).ToCharArray();
            if (buffer == null) return c.Length;
            int n = (int)Math.Max(0, Math.Min(length, c.Length - offset));
            Array.Copy(c, offset, buffer, at, n);
            return n;
        }
        public override string GetDataTypeName(int i) { return _types[i].Name; }
        public override DateTime GetDateTime(int i) { return Convert.ToDateTime(V(i), Inv); }
        public override decimal GetDecimal(int i) { return Convert.ToDecimal(V(i), Inv); }
        public override double GetDouble(int i) { return Convert.ToDouble(V(i), Inv); }
        public override System.Collections.IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override Type GetFieldType(int i) { return _types[i]; }
        public override float GetFloat(int i) { return Convert.ToSingle(V(i), Inv); }
        public override Guid GetGuid(int i) { var v = V(i); return v is Guid ? (Guid)v : new Guid(v.ToString()); }
        public override short GetInt16(int i) { return Convert.ToInt16(V(i), Inv); }
        public override int GetInt32(int i) { return Convert.ToInt32(V(i), Inv); }
        public override long GetInt64(int i) { return Convert.ToInt64(V(i), Inv); }
        public override string GetName(int i) { return _names[i]; }
        /// <summary>
        /// An unknown name gives -1, where SqlDataReader throws IndexOutOfRangeException.
        /// </summary>
        public override int GetOrdinal(string name) { return _names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)); }
        public override string GetString(int i) { return Convert.ToString(V(i), Inv); }
        public override object GetValue(int i) { return V(i); }
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            Array.Copy(_rows[_row], values, n);
            return n;
        }
        public override bool IsDBNull(int i) { return V(i) is DBNull; }
        public override bool NextResult() { return false; }
        public override bool Read() { return ++_row < _rows.Count; }
        /// <summary>
        /// Only marks the reader closed, so rows can still be read afterwards, where SqlDataReader
        /// throws.
        /// </summary>
        public override void Close() { _closed = true; }
    }
}
