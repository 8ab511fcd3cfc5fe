// Stands in for the Informix .NET provider's IfxCommand. Statements run on the SQLite file that
// plays the server; the few Informix forms the add-in's queries use are rewritten for SQLite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace IBM.Data.Informix
{
    /// <summary>
    /// A statement with positional ? parameters. The Informix forms that SQLite lacks are rewritten:
    /// TRIM(trailing 'c' from x), outer joins, select ... into temp and the ifx_param/ret_types/ids
    /// routines; nvl(a, b) is a registered function. Stored procedures cannot run here.
    /// </summary>
    public class IfxCommand : DbCommand
    {
        private static readonly Regex TrimTrailing = new Regex(
            @"\bTRIM\s*\(\s*TRAILING\s+('(?:[^']|'')*')\s+FROM\s+", RegexOptions.IgnoreCase);

        private static readonly Regex RoutineTypes = new Regex(@"\bifx_(param|ret)_(types|ids)\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex IntoTemp = new Regex(@"\binto\s+temp\s+([\w$]+)(?:\s+with\s+no\s+log)?", RegexOptions.IgnoreCase);
        private static readonly Regex From = new Regex(@"\bfrom\b", RegexOptions.IgnoreCase);
        private static readonly Regex Clause = new Regex(@"\b(?:where|group\s+by|having|order\s+by|union|into\s+temp)\b", RegexOptions.IgnoreCase);
        private static readonly Regex Outer = new Regex(@"^outer\s+(.+)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Comma = new Regex(",");
        private static readonly Regex And = new Regex(@"\b(?:between|and)\b", RegexOptions.IgnoreCase);
        private static readonly Regex Or = new Regex(@"\bor\b", RegexOptions.IgnoreCase);
        private static readonly Regex Marker = new Regex("\u0001([0-9]+)\u0002");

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
            List<int> order;
            cmd.CommandText = Rewrite(commandText, out order);
            cmd.CommandTimeout = CommandTimeout;
            cmd.Transaction = transaction as SqliteTransaction;
            // The parameters in the order their markers stand in the rewritten text, then any others.
            List<IfxParameter> bound = new List<IfxParameter>();
            foreach (int i in order)
            {
                if (i < parameters.Count)
                    bound.Add(parameters[i]);
            }
            foreach (IfxParameter p in parameters)
            {
                if (!bound.Contains(p))
                    bound.Add(p);
            }
            foreach (IfxParameter p in bound)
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

        /// <summary>
        /// The statement as SQLite takes it, and the indexes of the ? parameters in the order their
        /// markers stand in it. Rewrites TRIM(trailing 'c' from x) as rtrim(x, 'c'), the ifx_*
        /// routines over the routine's text, outer joins as left joins and select ... into temp T as
        /// create temp table T as select ...; everything else is left as written.
        /// </summary>
        internal static string Rewrite(string sql, out List<int> order)
        {
            StringBuilder marked = new StringBuilder();
            int[] depths = Depths(sql);
            int count = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] == '?' && depths[i] >= 0)
                    marked.Append('\u0001').Append(count++).Append('\u0002');
                else
                    marked.Append(sql[i]);
            }
            sql = IntoTempTable(OuterJoins(RoutineTypesOverText(TrimTrailingAsRtrim(marked.ToString()))));
            List<int> found = new List<int>();
            sql = Marker.Replace(sql, m =>
            {
                found.Add(int.Parse(m.Groups[1].Value));
                return "?";
            });
            order = found;
            return sql;
        }

        private static string TrimTrailingAsRtrim(string sql)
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

        /// <summary>
        /// ifx_param_types(procid) and the like become ifx_routine_types(the routine's text from
        /// sysprocbody, 'param_types'), procid taken from the outer query.
        /// </summary>
        private static string RoutineTypesOverText(string sql)
        {
            Match m;
            while ((m = TopLevel(RoutineTypes, sql, 0, false)) != null)
            {
                int close = ClosingParen(sql, m.Index + m.Length);
                if (close < 0)
                    break;
                string procid = sql.Substring(m.Index + m.Length, close - m.Index - m.Length);
                sql = sql.Substring(0, m.Index) + "ifx_routine_types((select group_concat(ifx_t.data, '') from (select ifx_b.data from (select ("
                    + procid + ") as ifx_id) ifx_k, sysprocbody ifx_b where ifx_b.procid = ifx_k.ifx_id and ifx_b.datakey = 'T' order by ifx_b.seqno) ifx_t), '"
                    + m.Groups[1].Value.ToLowerInvariant() + "_" + m.Groups[2].Value.ToLowerInvariant() + "')" + sql.Substring(close + 1);
            }
            return sql;
        }

        /// <summary>
        /// Informix outer joins: each "outer X alias" of the FROM list becomes "left join X alias on"
        /// the WHERE conjuncts that name the alias (of several outer aliases, the last one listed); the
        /// other conjuncts stay in WHERE. A WHERE with a top-level OR is one conjunct.
        /// </summary>
        private static string OuterJoins(string sql)
        {
            Match from = TopLevel(From, sql, 0, true);
            if (from == null)
                return sql;
            int start = from.Index + from.Length;
            Match next = TopLevel(Clause, sql, start, true);
            int end = next == null ? sql.Length : next.Index;
            List<string> items = SplitTopLevel(sql.Substring(start, end - start), Comma);
            List<string> inner = items.FindAll(item => !Outer.IsMatch(item));
            List<string> outer = items.FindAll(item => Outer.IsMatch(item)).ConvertAll(item => Outer.Match(item).Groups[1].Value);
            if (outer.Count == 0 || inner.Count == 0)
                return sql;

            int tail = end;
            List<string> conjuncts = new List<string>();
            if (next != null && next.Value.ToLowerInvariant() == "where")
            {
                Match after = TopLevel(Clause, sql, next.Index + next.Length, true);
                tail = after == null ? sql.Length : after.Index;
                string where = sql.Substring(next.Index + next.Length, tail - next.Index - next.Length);
                conjuncts = TopLevel(Or, where, 0, true) != null ? new List<string> { where.Trim() } : SplitTopLevel(where, And);
            }
            List<string>[] on = new List<string>[outer.Count];
            List<string> rest = new List<string>();
            for (int k = 0; k < outer.Count; k++)
                on[k] = new List<string>();
            foreach (string conjunct in conjuncts)
            {
                int last = -1;
                for (int k = 0; k < outer.Count; k++)
                {
                    string[] words = outer[k].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    string alias = words.Length > 1 ? words[words.Length - 1] : words[0].Substring(words[0].LastIndexOf('.') + 1);
                    if (Regex.IsMatch(conjunct, @"(?<![\w$.])" + Regex.Escape(alias) + @"\s*\.", RegexOptions.IgnoreCase))
                        last = k;
                }
                (last < 0 ? rest : on[last]).Add(conjunct);
            }

            StringBuilder text = new StringBuilder(sql.Substring(0, start));
            text.Append(' ').Append(string.Join(", ", inner.ToArray()));
            for (int k = 0; k < outer.Count; k++)
                text.Append(" left join ").Append(outer[k]).Append(" on ").Append(on[k].Count == 0 ? "1" : string.Join(" and ", on[k].ToArray()));
            if (rest.Count > 0)
                text.Append(" where ").Append(string.Join(" and ", rest.ToArray()));
            return text.Append(' ').Append(sql.Substring(tail)).ToString();
        }

        /// <summary>select ... into temp T [with no log] becomes create temp table T as select ...</summary>
        private static string IntoTempTable(string sql)
        {
            Match into = TopLevel(IntoTemp, sql, 0, true);
            return into == null ? sql : "create temp table " + into.Groups[1].Value + " as " + sql.Remove(into.Index, into.Length);
        }

        /// <summary>The first match from start outside quoted text and, if topLevel, outside parentheses; null if none.</summary>
        private static Match TopLevel(Regex regex, string sql, int start, bool topLevel)
        {
            int[] depths = Depths(sql);
            for (Match m = regex.Match(sql, start); m.Success; m = m.NextMatch())
            {
                if (topLevel ? depths[m.Index] == 0 : depths[m.Index] >= 0)
                    return m;
            }
            return null;
        }

        /// <summary>
        /// The trimmed, non-empty parts of text between the top-level matches of the separator; the
        /// "and" of a "between ... and" does not separate.
        /// </summary>
        private static List<string> SplitTopLevel(string text, Regex separator)
        {
            List<string> parts = new List<string>();
            int[] depths = Depths(text);
            int start = 0;
            bool between = false;
            for (Match m = separator.Match(text); m.Success; m = m.NextMatch())
            {
                if (depths[m.Index] != 0)
                    continue;
                if (m.Value.ToLowerInvariant() == "between" || between)
                {
                    between = !between;
                    continue;
                }
                parts.Add(text.Substring(start, m.Index - start));
                start = m.Index + m.Length;
            }
            parts.Add(text.Substring(start));
            return parts.ConvertAll(part => part.Trim()).FindAll(part => part.Length > 0);
        }

        /// <summary>Each character's parenthesis depth, or -1 inside a quoted string or name.</summary>
        private static int[] Depths(string sql)
        {
            int[] depths = new int[sql.Length];
            int depth = 0;
            char quote = '\0';
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (quote != '\0' || c == '\'' || c == '"')
                {
                    depths[i] = -1;
                    quote = quote == '\0' ? c : c == quote ? '\0' : quote;
                    continue;
                }
                if (c == ')')
                    depth--;
                depths[i] = depth;
                if (c == '(')
                    depth++;
            }
            return depths;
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
