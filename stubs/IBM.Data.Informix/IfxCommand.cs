// Stands in for the Informix .NET provider's IfxCommand. Statements run on the SQLite file that
// plays the server; the few Informix forms the add-in's queries use are rewritten for SQLite.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace IBM.Data.Informix
{
    /// <summary>
    /// A statement with positional ? parameters. TRIM(trailing 'c' from x) becomes rtrim(x, 'c') and
    /// nvl(a, b) is a registered function; other Informix-only forms (outer joins, select ... into
    /// temp, ifx_* routines) fail as on a server that lacks them. Stored procedures cannot run here.
    /// </summary>
    public class IfxCommand : DbCommand
    {
        private static readonly Regex TrimTrailing = new Regex(
            @"\bTRIM\s*\(\s*TRAILING\s+('(?:[^']|'')*')\s+FROM\s+", RegexOptions.IgnoreCase);

        private string commandText = "";
        private IfxConnection connection;
        private DbTransaction transaction;
        private readonly IfxParameterCollection parameters = new IfxParameterCollection();

        public IfxCommand()
        {
            CommandTimeout = 30;
            CommandType = CommandType.Text;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public IfxCommand(string cmdText) : this()
        {
            CommandText = cmdText;
        }

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value ?? ""; }
        }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new IfxParameterCollection Parameters
        {
            get { return parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameters; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (IfxConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = value; }
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new IfxParameter();
        }

        public override int ExecuteNonQuery()
        {
            SqliteCommand cmd = ToSqlite();
            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (SqliteException e)
            {
                throw Translate(e);
            }
        }

        public override object ExecuteScalar()
        {
            SqliteCommand cmd = ToSqlite();
            try
            {
                return cmd.ExecuteScalar();
            }
            catch (SqliteException e)
            {
                throw Translate(e);
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqliteCommand cmd = ToSqlite();
            try
            {
                return cmd.ExecuteReader(behavior);
            }
            catch (SqliteException e)
            {
                throw Translate(e);
            }
        }

        /// <summary>The SQLite command for this statement, its parameters bound by position.</summary>
        private SqliteCommand ToSqlite()
        {
            if (connection == null)
                throw new InvalidOperationException("The command has no connection.");
            if (CommandType == CommandType.StoredProcedure)
                throw new IfxException("ERROR [IX000] The stand-in server cannot run stored procedures (SQLite has no SPL): " + commandText);
            SqliteCommand cmd = connection.Inner.CreateCommand();
            cmd.CommandText = Rewrite(commandText);
            cmd.CommandTimeout = CommandTimeout;
            cmd.Transaction = transaction as SqliteTransaction;
            foreach (IfxParameter p in parameters)
            {
                SqliteParameter sp = new SqliteParameter();
                object value = p.Value ?? DBNull.Value;
                if (value is DateTime)
                {
                    // Dates are kept as ISO text in the server file, without a time at midnight.
                    DateTime d = (DateTime)value;
                    value = d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
                    sp.DbType = DbType.String;
                }
                else
                {
                    sp.DbType = p.HasType ? p.DbType : DbType.Object;
                }
                sp.Value = value;
                cmd.Parameters.Add(sp);
            }
            return cmd;
        }

        /// <summary>Rewrites TRIM(trailing 'c' from x) as rtrim(x, 'c'); everything else is left as written.</summary>
        internal static string Rewrite(string sql)
        {
            Match m;
            while ((m = TrimTrailing.Match(sql)).Success)
            {
                int close = ClosingParen(sql, m.Index + m.Length);
                if (close < 0)
                    break;
                sql = sql.Substring(0, m.Index) + "rtrim(" + sql.Substring(m.Index + m.Length, close - m.Index - m.Length)
                    + ", " + m.Groups[1].Value + sql.Substring(close);
            }
            return sql;
        }

        /// <summary>The index of the parenthesis that closes the one open at start, skipping quoted text; -1 if none.</summary>
        private static int ClosingParen(string sql, int start)
        {
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '"')
                {
                    int end = sql.IndexOf(c, i + 1);
                    while (end >= 0 && end + 1 < sql.Length && sql[end + 1] == c)
                        end = sql.IndexOf(c, end + 2);
                    if (end < 0)
                        return -1;
                    i = end;
                }
                else if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    if (depth == 0)
                        return i;
                    depth--;
                }
            }
            return -1;
        }

        /// <summary>A SQLite error as the server would report it: its SQLSTATE first, then the SQLite text.</summary>
        internal static IfxException Translate(SqliteException e)
        {
            string text = e.Message.Replace("\r", "").Replace("\n", ": ");
            string state = "HY000";
            if (text.Contains("no such table"))
                state = "42S02";
            else if (text.Contains("no such column"))
                state = "42S22";
            else if (text.Contains("syntax error") || text.Contains("incomplete input"))
                state = "42000";
            else if (text.Contains("constraint"))
                state = "23000";
            return new IfxException("ERROR [" + state + "] " + text, e);
        }
    }
}
