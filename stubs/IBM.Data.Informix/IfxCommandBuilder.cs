// Stands in for the Informix .NET provider's IfxCommandBuilder.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;

namespace IBM.Data.Informix
{
    /// <summary>
    /// Builds the insert, update and delete statements (with ? markers) of an IfxDataAdapter from
    /// the key columns of its select command, and describes stored-procedure parameters from the
    /// server's catalog.
    /// </summary>
    public class IfxCommandBuilder : DbCommandBuilder
    {
        /// <summary>The header of a routine's text: create [dba] procedure|function name(params) [returning list].</summary>
        private static readonly Regex RoutineHeader = new Regex(
            @"^\s*create\s+(?:dba\s+)?(?:procedure|function)\s+(?<name>[^\s(]+)\s*\(",
            RegexOptions.IgnoreCase);

        private static readonly Regex Returning = new Regex(
            @"^\s*(?:returning|returns)\s+(?<list>[^;]*?)\s*(?:;|\bspecific\b|\bwith\b|$)",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Dictionary<string, IfxType> TypeSynonyms = new Dictionary<string, IfxType>(StringComparer.OrdinalIgnoreCase)
        {
            { "int", IfxType.Integer },
            { "dec", IfxType.Decimal },
            { "money", IfxType.MonetaryVariableLength },
            { "real", IfxType.SmallFloat },
            { "nchar", IfxType.Char },
            { "nvarchar", IfxType.VarChar },
            { "byte", IfxType.Blob }
        };

        /// <summary>syscolumns.coltype of the base types; another type is an opaque one, 40.</summary>
        private static readonly Dictionary<string, int> ColTypes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "char", 0 }, { "character", 0 }, { "smallint", 1 }, { "integer", 2 }, { "int", 2 }, { "float", 3 },
            { "double", 3 }, { "smallfloat", 4 }, { "real", 4 }, { "decimal", 5 }, { "dec", 5 }, { "numeric", 5 },
            { "serial", 6 }, { "date", 7 }, { "money", 8 }, { "datetime", 10 }, { "byte", 11 }, { "text", 12 },
            { "varchar", 13 }, { "interval", 14 }, { "nchar", 15 }, { "nvarchar", 16 }, { "int8", 17 }, { "serial8", 18 },
            { "blob", 41 }, { "clob", 41 }, { "lvarchar", 43 }, { "boolean", 45 }, { "bigint", 52 }, { "bigserial", 53 }
        };

        public IfxCommandBuilder(IfxDataAdapter adapter)
        {
            DataAdapter = adapter;
        }

        public new IfxCommand GetInsertCommand(bool useColumnsForParameterNames)
        {
            return (IfxCommand)base.GetInsertCommand(useColumnsForParameterNames);
        }

        public new IfxCommand GetUpdateCommand(bool useColumnsForParameterNames)
        {
            return (IfxCommand)base.GetUpdateCommand(useColumnsForParameterNames);
        }

        public new IfxCommand GetDeleteCommand(bool useColumnsForParameterNames)
        {
            return (IfxCommand)base.GetDeleteCommand(useColumnsForParameterNames);
        }

        /// <summary>Gives a generated parameter the Informix type of its column.</summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            IfxParameter p = (IfxParameter)parameter;
            string declared = row.Table.Columns.Contains("DataTypeName") ? row["DataTypeName"] as string : null;
            IfxType type;
            if (declared != null && TryParseType(declared, out type))
                p.IfxType = type;
            else if (row[SchemaTableColumn.ProviderType] is int)
                p.DbType = (DbType)(int)row[SchemaTableColumn.ProviderType];
        }

        protected override string GetParameterName(int parameterOrdinal)
        {
            return "p" + parameterOrdinal.ToString();
        }

        /// <summary>A column's parameter is named "@" + the column name.</summary>
        protected override string GetParameterName(string parameterName)
        {
            return "@" + parameterName;
        }

        protected override string GetParameterPlaceholder(int parameterOrdinal)
        {
            return "?";
        }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            IfxDataAdapter ifxAdapter = (IfxDataAdapter)adapter;
            if (adapter == DataAdapter)
                ifxAdapter.RowUpdating -= OnRowUpdating;
            else
                ifxAdapter.RowUpdating += OnRowUpdating;
        }

        private void OnRowUpdating(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }

        /// <summary>
        /// Fills a stored-procedure command's parameters (name, IfxType, direction) from the routine
        /// of that name in sysprocedures, reading its parameter list from the header of its text in
        /// sysprocbody. A routine returning one value gets a leading RETURN parameter. The command's
        /// connection must be open.
        /// </summary>
        public static void DeriveParameters(IfxCommand command)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            if (command.CommandType != CommandType.StoredProcedure)
                throw new InvalidOperationException("DeriveParameters needs a command of type StoredProcedure.");
            IfxConnection connection = (IfxConnection)command.Connection;
            if (connection == null || connection.State != ConnectionState.Open)
                throw new InvalidOperationException("DeriveParameters needs an open connection.");

            string owner = null;
            string name = command.CommandText.Trim();
            int dot = name.LastIndexOf('.');
            if (dot >= 0)
            {
                owner = name.Substring(0, dot).Trim('"', ' ');
                name = name.Substring(dot + 1);
            }
            name = name.Trim('"', ' ');

            IfxCommand query = new IfxCommand(
                "select procid from sysprocedures where procname = ?" + (owner == null ? "" : " and owner = ?") + " order by procid");
            query.Connection = connection;
            query.Parameters.Add(new IfxParameter { Value = name });
            if (owner != null)
                query.Parameters.Add(new IfxParameter { Value = owner });
            object procid = query.ExecuteScalar();
            if (procid == null)
                throw new IfxException("ERROR [42000] No routine named " + command.CommandText + " in sysprocedures.");

            query.CommandText = "select data from sysprocbody where procid = ? and datakey = 'T' order by seqno";
            query.Parameters.Clear();
            query.Parameters.Add(new IfxParameter { Value = procid });
            StringBuilder text = new StringBuilder();
            using (DbDataReader reader = query.ExecuteReader())
            {
                while (reader.Read())
                    text.Append(reader.GetString(0));
            }

            List<string[]> parameters;
            List<string> returnTypes;
            // The provider describes parameters from the server's catalog. Here they are parsed
            // from the routine's text, so a header that cannot be read throws.
            if (!ReadRoutineText(text.ToString(), out parameters, out returnTypes))
                throw new IfxException("ERROR [IX000] Cannot read the parameter list of " + command.CommandText + ".");

            command.Parameters.Clear();
            if (returnTypes.Count == 1)
                command.Parameters.Add(NewParameter("RETURN", returnTypes[0], ParameterDirection.ReturnValue));
            foreach (string[] words in parameters)
            {
                string first = words[0].ToLowerInvariant();
                ParameterDirection direction = first == "out" ? ParameterDirection.Output
                    : first == "inout" ? ParameterDirection.InputOutput : ParameterDirection.Input;
                command.Parameters.Add(NewParameter(words[1], words[2], direction));
            }
        }

        /// <summary>
        /// Reads a routine's text: each parameter as { direction as written or "", name, declared type },
        /// and the declared types of its RETURNING list (without "as name"). False if the text has
        /// no readable header.
        /// </summary>
        internal static bool ReadRoutineText(string body, out List<string[]> parameters, out List<string> returnTypes)
        {
            parameters = new List<string[]>();
            returnTypes = new List<string>();
            Match header = RoutineHeader.Match(body);
            int close = header.Success ? ClosingParen(body, header.Index + header.Length) : -1;
            if (close < 0)
                return false;
            Match returning = Returning.Match(body.Substring(close + 1));
            if (returning.Success)
            {
                foreach (string item in SplitList(returning.Groups["list"].Value))
                    returnTypes.Add(Regex.Replace(item, @"\s+as\s+[^\s]+$", "", RegexOptions.IgnoreCase));
            }
            foreach (string item in SplitList(body.Substring(header.Index + header.Length, close - header.Index - header.Length)))
            {
                string[] words = item.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                string first = words[0].ToLowerInvariant();
                string direction = "";
                if (words.Length == 2 && (first == "in" || first == "out" || first == "inout"))
                {
                    direction = words[0];
                    words = words[1].Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                }
                parameters.Add(new string[] { direction, words[0], words.Length > 1 ? words[1] : "" });
            }
            return true;
        }

        /// <summary>
        /// The comma list of a routine's parameter types, or of its RETURNING list, read from its text:
        /// type names with their length or precision ("integer,date,decimal(8,2)"), or their coltype numbers.
        /// Null for text with no readable header.
        /// </summary>
        internal static string RoutineTypes(string body, bool returning, bool ids)
        {
            List<string[]> parameters;
            List<string> returnTypes;
            if (body == null || !ReadRoutineText(body, out parameters, out returnTypes))
                return null;
            List<string> types = returning ? returnTypes : parameters.ConvertAll(p => p[2]);
            return string.Join(",", types.ConvertAll(declared =>
            {
                string name = Regex.Replace(declared, @"\s+", " ").Trim().ToLowerInvariant();
                int id;
                return !ids ? name : (ColTypes.TryGetValue(name.Split(' ', '(')[0], out id) ? id : 40).ToString();
            }).ToArray());
        }

        private static IfxParameter NewParameter(string name, string declaredType, ParameterDirection direction)
        {
            IfxParameter p = new IfxParameter();
            p.ParameterName = name;
            p.Direction = direction;
            IfxType type;
            if (TryParseType(declaredType, out type))
                p.IfxType = type;
            return p;
        }

        /// <summary>The IfxType of a declared type such as "decimal(8,2)", "int" or "char(15)".</summary>
        private static bool TryParseType(string declared, out IfxType type)
        {
            Match word = Regex.Match(declared, @"^\s*([A-Za-z][A-Za-z0-9]*)");
            type = IfxType.VarChar;
            if (!word.Success)
                return false;
            string name = word.Groups[1].Value;
            if (TypeSynonyms.TryGetValue(name, out type))
                return true;
            return Enum.TryParse(name, true, out type);
        }

        /// <summary>Splits a comma list at the top level, so that "decimal(8,2)" stays whole.</summary>
        private static List<string> SplitList(string list)
        {
            List<string> items = new List<string>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i <= list.Length; i++)
            {
                if (i == list.Length || (list[i] == ',' && depth == 0))
                {
                    string item = list.Substring(start, i - start).Trim();
                    if (item.Length > 0)
                        items.Add(item);
                    start = i + 1;
                }
                else if (list[i] == '(')
                {
                    depth++;
                }
                else if (list[i] == ')')
                {
                    depth--;
                }
            }
            return items;
        }

        private static int ClosingParen(string text, int start)
        {
            int depth = 0;
            for (int i = start; i < text.Length; i++)
            {
                if (text[i] == '(')
                    depth++;
                else if (text[i] == ')' && depth-- == 0)
                    return i;
            }
            return -1;
        }
    }
}
