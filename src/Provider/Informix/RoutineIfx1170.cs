/*
 * Builds per-thread Informix temp tables that describe stored routines. One lists the routines of
 * a given isproc kind, with a return-column count and a name(types) signature; the other lists the
 * parameters and return columns of one selected routine. Each builder names its table from the
 * process id and the current thread's hash code, drops any leftover table of that name while
 * tolerating 42S02 or 42000 errors, fills it, and returns the name through an out parameter so the
 * caller can query it on the same connection. BuildRoutineTable fills its table with one select
 * into temp and then walks it twice, updating row by row. BuildRoutineParameterTable splits the
 * routine's stored text with the RoutinePatterns regexes and inserts one row per parameter and per
 * return column; a LIKE parameter type can drop and rebuild the table name BuildRoutineTable uses
 * on the same thread.
 */
using System;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Informix {
	/// <summary>
	/// Informix routine catalog builders; both members are static and hold no state of their own,
	/// sharing only the temp table names derived from process and thread.
	/// </summary>
	public class RoutineIfx1170 : RoutineIfx {
        /// <summary>
        /// Gets all routines in the informix database through execution of queries using the provided connection.
        /// </summary>
        /// <param name="connection">The open connection to the database.</param>
        /// <param name="isProc">The value of the isproc column of the routines to list.</param>
        /// <param name="tableName">The name of the temp table that holds the routines.</param>
        internal static void BuildRoutineTable(DbConnection connection, char isProc, out string tableName) {
            string rettypes;
            string sessionId;

            // Process id plus the current thread's hash code keeps the name distinct for callers
            // on different threads, but repeated calls on one thread reuse the same name, which is
            // why the drop below runs first.
            sessionId = System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + "_" + System.Threading.Thread.CurrentThread.GetHashCode().ToString();
            tableName = "_vsiRoutines" + sessionId;
            // This one command is reused for the drop, the populate select and both read-back
            // selects, so its parameter list must be empty before any statement without
            // placeholders runs.
            DbCommand commandPopulate = connection.CreateCommand();
            try {
                // drop the temp table left over from an earlier call
                commandPopulate.CommandText = "drop table " + tableName;
                commandPopulate.ExecuteNonQuery();
            } catch (Exception e) {
                // The failure is traced before deciding whether it matters.
                VsaiDB2Trace.FncData(452, 1, e.StackTrace);
                // A message carrying SQLSTATE 42S02 (table not found) or 42000 is ignored, so the
                // first call on a thread, when there is no leftover table, goes on; any other
                // error is rethrown.
                if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                    throw e;
            }

            // The select seeds numRetCols with 0 and signature with the bare procname; the two
            // passes below overwrite them. Because sysprocauth is outer-joined, a routine can
            // yield one row per matching grant row, and the later updates keyed on procid then
            // change all of those rows together.
            try {
                // populate the temp table
                commandPopulate.CommandText = "select\n" +
                    "    p.procid,\n" +
                    "    trim(trailing ' ' from p.owner)  as owner,\n" +
                    "    p.procname,\n" +
                    "    p.procname as signature,\n" +
                    "    nvl(p.specificname, p.procname)  as specificname,\n" +
                    "    p.externalname, \n" +
                    "    p.mode, \n" +
                    "    p.procflags , \n" +
                    "    p.numargs,\n" +
                    "    0 as numRetCols, \n" +
                    "    trim(trailing ' ' from rl.langname)            as langname,\n" +
                    "    p.paramstyle             as paramstyle,\n" +
                    "    p.isproc,\n" +
                    "    ifx_param_types(p.procid) as \"param_types\",\n" +
                    "    ifx_param_ids(p.procid)   as \"param_ids\",\n" +
                    "    ifx_ret_types(p.procid)   as \"ret_types\",\n" +
                    "    ifx_ret_ids(p.procid)     as \"ret_ids\" ,\n" +
                    "    trim(trailing ' ' from b1.data) as documentation ,\n" +
                    "    trim(trailing ' ' from b2.data) as creation_time ,\n" +
                    "    trim(trailing ' ' from pa.grantor) as grantor,\n" +
                    "    trim(trailing ' ' from pa.grantee) as grantee,\n" +
                    "    pa.procauth\n" +
                    "from \n" +
                    "    informix.sysprocedures p, \n" +
                    "    outer informix.sysroutinelangs rl, \n" +
                    "    outer informix.sysprocbody b1, \n" +
                    "    outer informix.sysprocbody b2, \n" +
                    "    outer informix.sysprocauth pa \n" +
                    "where \n" +
                    "    rl.langid = p.langid \n" +
                    "    and p.isproc = ? \n" +
                    "    and b1.procid = p.procid\n" +
                    "    and b2.procid = p.procid\n" +
                    "    and (b1.datakey is null or b1.datakey = 'D') \n" +
                    "    and (b2.datakey is null or b2.datakey = 'E') \n" +
                    "    and pa.procid = p.procid\n" +
                    "    and p.mode != lower(p.mode) \n" +
                    "into temp " + tableName;
                DbParameter isProcParam = commandPopulate.CreateParameter();
                // The char is sent as a one-character string and bound to the single positional
                // placeholder in the isproc filter.
                isProcParam.Value = isProc.ToString();
                commandPopulate.Parameters.Add(isProcParam);
                commandPopulate.ExecuteNonQuery();
                // Cleared because the same command next runs plain selects with no placeholders,
                // and a leftover parameter would no longer match the statement.
                commandPopulate.Parameters.Clear();
            } catch (Exception e) {
                VsaiDB2Trace.FncData(452, 2, e.StackTrace);
                throw e;
            }

            // update the return type column, tally up all the return columns in to the column
            try {
                rettypes = "";
                DbCommand commandUpdate = connection.CreateCommand();
                // The placeholders are bound by position, so the parameters must be added in this
                // order: the count first, then procid.
                commandUpdate.CommandText = "update " + tableName + " set numRetCols = ? where procid = ?";
                DbParameter retColsParam = commandUpdate.CreateParameter();
                commandUpdate.Parameters.Add(retColsParam);
                DbParameter procIdParam = commandUpdate.CreateParameter();
                commandUpdate.Parameters.Add(procIdParam);

                // This update pass reads the temp table it has just filled; the update command is
                // a separate object, so its bound parameters stay apart from the reader's command.
                commandPopulate.CommandText = "select procid, ret_types from " + tableName;
                DbDataReader reader = commandPopulate.ExecuteReader();
                while (reader.Read()) {
                    rettypes = "";
                    procIdParam.Value = reader.GetInt32(0);
                    // The type name test is a null check; a DBNull ret_types leaves rettypes empty
                    // and skips the update.
                    if (!reader[1].GetType().ToString().Equals("System.DBNull")) {
                        rettypes = reader.GetString(1);
                    }
                    if (rettypes.Length != 0) {
                        // The return column count is the number of comma-separated pieces, a
                        // comma inside parentheses not counting. For example, "integer,decimal(8,2)"
                        // gives 2. A null or empty ret_types leaves numRetCols at the 0 set by the select.
                        String[] retTypeParts = Regex.Split(rettypes, RoutinePatterns.TypeListSeparatorPattern);
                        // The count is bound just before each update, and procIdParam was set for
                        // the same row a few lines earlier.
                        retColsParam.Value = retTypeParts.Length;
                        commandUpdate.ExecuteNonQuery();
                    }
                }
                // close database reader
                reader.Close();
            } catch (Exception e) {
                // The same 42S02 or 42000 tolerance applies here, so a failure of that kind in the
                // counting pass does not stop the signature pass from running.
                VsaiDB2Trace.FncData(452, 3, e.StackTrace);
                if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                    throw e;
            }

            // update the signature column with the parameter types of each routine
            try {
                String paramtypes = "";
                String procname = "";
                DbCommand commandUpdate = connection.CreateCommand();
                // Routines without parameter types keep the bare procname the populate select
                // stored as their signature.
                commandUpdate.CommandText = "update " + tableName + " set signature = ? where procid = ?";
                commandPopulate.CommandText = "select procid, procname, param_types from " + tableName;
                DbDataReader reader = commandPopulate.ExecuteReader();
                DbParameter signatureParam = commandUpdate.CreateParameter();
                commandUpdate.Parameters.Add(signatureParam);
                DbParameter procIdParam = commandUpdate.CreateParameter();
                commandUpdate.Parameters.Add(procIdParam);
                // The parameters were added signature first and procid second, matching the
                // placeholder order in the update text.
                while (reader.Read()) {
                    paramtypes = "";
                    procIdParam.Value = reader.GetInt32(0);
                    procname = reader.GetString(1);
                    if (!reader[2].GetType().ToString().Equals("System.DBNull"))
                        paramtypes = reader.GetString(2);

                    if (paramtypes.Length != 0) {
                        // For example, procname calc with param_types integer,char(10) becomes the
                        // signature calc(integer,char(10)).
                        signatureParam.Value = procname + "(" + paramtypes + ")";
                        commandUpdate.ExecuteNonQuery();
                    }
                }
                // close database reader
                reader.Close();
            } catch (Exception e) {
                // Tolerates the same two SQLSTATE codes as the earlier passes; other errors are
                // rethrown.
                VsaiDB2Trace.FncData(452, 4, e.StackTrace);
                if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                    throw e;
            }
        }

        /// <summary>
        /// Gets the details of the parameters and return columns of the selected routine into a temp table within the database.
        /// </summary>
        /// <param name="connection">The connection to the database.</param>
        /// <param name="whereClause">The condition that selects the routine.</param>
        /// <param name="tableName">The name of the temp table that holds the details.</param>
        internal static void BuildRoutineParameterTable(DbConnection connection, String whereClause, out String tableName) {
            // communications
            DbCommand commandInsert;
            DbCommand commandParamTypes;

            // reader
            DbDataReader reader;

            // data
            StringBuilder procText;
            String procname, specificname, owner;
            int paramIndex;
            int retcol;

            // intermediate variables
            String routineBody;
            String paramType;
            String coltype;
            String typeLower;
            String paramTypeList;
            Regex regex;
            Match match;
            GroupCollection routineGroups;
            GroupCollection results;
            String sessionId;
            String tempTableName;

            sessionId = System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + "_" + System.Threading.Thread.CurrentThread.GetHashCode().ToString();
            // The name uses the same process and thread suffix as BuildRoutineTable with a
            // different prefix, so the two tables can coexist on one connection.
            tableName = "_vsiRoutineDetails" + sessionId;
            DbCommand command = connection.CreateCommand();
            try {
                // Only this builder opens a closed connection; BuildRoutineTable expects it
                // already open.
                if (connection.State != System.Data.ConnectionState.Open)
                    connection.Open();
                // drop the temp table left over from an earlier call
                command.CommandText = "drop table " + tableName;
                command.ExecuteNonQuery();
            } catch (Exception e) {
                VsaiDB2Trace.FncData(451, 1, e.StackTrace);
                if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                    throw e;
            }

            // Every column except xtdtypes_owner and xtdtypes_name is not null. This is why the
            // insert below replaces missing names with empty strings and always supplies defaults
            // for length, scale and direction.
            try {
                // create the temp table
                command.CommandText = "create temp table " + tableName + "(\n" +
                "    owner varchar(128) not null, \n" +
                "    procname varchar(128) not null, \n" +
                "    specificname varchar(128) not null, \n" +
                "    parmname varchar(128) not null, \n" +
                "    typename varchar(128) not null, \n" +
                "    xtdtypes_owner varchar(128), \n" +
                "    xtdtypes_name varchar(128), \n" +
                "    length int8 not null, \n" +
                "    scale integer not null, \n" +
                "    ordinal integer not null, \n" +
                "    direction varchar(5) not null, \n" +
                "    as_locator char(1) not null, \n" +
                "    codepage smallint not null \n" +
                ")";
                command.ExecuteNonQuery();
            } catch (Exception e) {
                VsaiDB2Trace.FncData(451, 2, e.StackTrace);
                throw e;
            }

            // Only body rows with datakey T are read, ordered by procid and seqno so that the
            // pieces join back into the routine text in sequence. The caller's whereClause is
            // spliced in as the first condition, so it must be a complete predicate that ends with
            // whitespace.
            try {
                // read the text of the routine
                command.CommandText = "select\n" +
                    "    b.procid,\n" +
                    "    trim(trailing ' ' from p.owner)  as owner,\n" +
                    "    p.procname,\n" +
                    "    nvl(p.specificname, p.procname)  as specificname,\n" +
                    "    b.seqno, \n" +
                    "    data as proctext \n" +
                    "from \n" +
                    "    sysprocedures p \n" +
                    "    , sysprocbody b \n" +
                    "where \n" +
                    whereClause +
                    "    and b.procid = p.procid\n" +
                    "    and (b.datakey = 'T') \n" +
                    "    and p.mode != lower(p.mode) \n" +
                    "order by \n" +
                    "    b.procid, b.seqno";

                reader = command.ExecuteReader();
                procText = new StringBuilder(32768);
                owner = null;
                procname = null;
                specificname = null;
                // Owner and names come from the first row only. If the clause matches several
                // routines, all their texts are joined into one string that is filed under the
                // first routine's names.
                while (reader.Read()) {
                    if (owner == null) {
                        owner = reader.GetString(1);
                        procname = reader.GetString(2);
                        specificname = reader.GetString(3);
                    }
                    procText.Append(reader.GetString(5));
                }
                reader.Close();
                // With no matching rows the body is empty. The regex then fails to match, so
                // neither insert loop runs, and only an empty table is left.
                routineBody = procText.ToString();
                // create an insert statement so that we can insert the data into the details temp table.
                commandInsert = connection.CreateCommand();
                // There are ten positional placeholders. The extended type columns are always null
                // and codepage is always 0.
                commandInsert.CommandText = "insert into " + tableName + " ( \n" +
                    "    owner, \n" +
                    "    procname, \n" +
                    "    specificname, \n" +
                    "    parmname, \n" +
                    "    typename, \n" +
                    "    xtdtypes_owner, \n" +
                    "    xtdtypes_name, \n" +
                    "    length, \n" +
                    "    scale, \n" +
                    "    ordinal, \n" +
                    "    direction, \n" +
                    "    as_locator, \n" +
                    "    codepage\n" +
                    ")values ( \n" +
                    "    ?, \n" +
                    "    ?, \n" +
                    "    ?, \n" +
                    "    ?, \n" +
                    "    ?, \n" +
                    "    null, \n" +
                    "    null, \n" +
                    "    ?, \n" +
                    "    ?, \n" +
                    "    ?, \n" +
                    "    ?, \n" +
                    "    ?, \n" +
                    "    0\n" +
                    ")";

                // The parameters are added in the exact placeholder order: owner, procname,
                // specificname, parmname, typename, length, scale, ordinal, direction, as_locator.
                // The first three are fixed for the whole call; the rest are rebound for each
                // inserted row.
                DbParameter ownerParam = commandInsert.CreateParameter();
                ownerParam.DbType = System.Data.DbType.AnsiString;
                ownerParam.Direction = System.Data.ParameterDirection.Input;
                ownerParam.Value = owner ?? "";
                commandInsert.Parameters.Add(ownerParam);
                DbParameter procnameParam = commandInsert.CreateParameter();
                procnameParam.DbType = System.Data.DbType.AnsiString;
                procnameParam.Direction = System.Data.ParameterDirection.Input;
                procnameParam.Value = procname ?? "";
                commandInsert.Parameters.Add(procnameParam);
                DbParameter specificnameParam = commandInsert.CreateParameter();
                specificnameParam.DbType = System.Data.DbType.AnsiString;
                specificnameParam.Direction = System.Data.ParameterDirection.Input;
                specificnameParam.Value = specificname ?? "";
                commandInsert.Parameters.Add(specificnameParam);
                DbParameter parmname = commandInsert.CreateParameter();
                parmname.DbType = System.Data.DbType.AnsiString;
                parmname.Direction = System.Data.ParameterDirection.Input;
                commandInsert.Parameters.Add(parmname);
                DbParameter typename = commandInsert.CreateParameter();
                typename.DbType = System.Data.DbType.AnsiString;
                typename.Direction = System.Data.ParameterDirection.Input;
                commandInsert.Parameters.Add(typename);
                DbParameter length = commandInsert.CreateParameter();
                length.DbType = System.Data.DbType.Int32;
                length.Direction = System.Data.ParameterDirection.Input;
                commandInsert.Parameters.Add(length);
                DbParameter scaleparam = commandInsert.CreateParameter();
                scaleparam.DbType = System.Data.DbType.Int32;
                scaleparam.Direction = System.Data.ParameterDirection.Input;
                commandInsert.Parameters.Add(scaleparam);
                DbParameter ordinal = commandInsert.CreateParameter();
                ordinal.DbType = System.Data.DbType.Int32;
                ordinal.Direction = System.Data.ParameterDirection.Input;
                commandInsert.Parameters.Add(ordinal);
                DbParameter param_direction = commandInsert.CreateParameter();
                param_direction.DbType = System.Data.DbType.AnsiString;
                param_direction.Direction = System.Data.ParameterDirection.Input;
                commandInsert.Parameters.Add(param_direction);
                DbParameter as_locator = commandInsert.CreateParameter();
                as_locator.DbType = System.Data.DbType.AnsiString;
                as_locator.Direction = System.Data.ParameterDirection.Input;
                commandInsert.Parameters.Add(as_locator);

                // split the routine text
                regex = new Regex(RoutinePatterns.CreateRoutinePattern);
                // One match is taken over the whole text, and its named groups collect a capture
                // for each parameter and return column in the order they appear.
                match = regex.Match(routineBody);
                routineGroups = match.Groups;

                // insert one row for each parameter
                for (paramIndex = 0; paramIndex < routineGroups["Parameter"].Captures.Count; paramIndex++) {
                    parmname.Value = routineGroups["ParameterName"].Captures[paramIndex].Value;
                    typename.Value = (paramType = routineGroups["ParameterType"].Captures[paramIndex].Value);
                    // When the type matches ByteTextTypePattern, only its last four characters are
                    // kept as the type name, and that shortened name feeds the locator check
                    // below.
                    if (new Regex(RoutinePatterns.ByteTextTypePattern).Match(paramType).Captures.Count > 0)
                        typename.Value = paramType.Substring(paramType.Length - 4);

                    typeLower = "";
                    paramTypeList = "";
                    // A type written with LIKE is replaced by the declared type found at the same
                    // position in the routine's ifx_param_types list. The check is
                    // case-insensitive.
                    if (typename.Value.ToString().ToUpper().StartsWith("LIKE")) {
                        // the type is taken from the parameter types of the routine
                        if (whereClause.IndexOf("ifx_param_types") > -1) {
                            int listStart, listEnd;
                            // The cut assumes the clause ends with = 'list' plus exactly one
                            // trailing character. For = 'integer,char(10)' followed by a newline,
                            // the start lands after the equals sign, a space and the quote, the
                            // end stops before the closing quote, and the result is
                            // integer,char(10).
                            listStart = whereClause.LastIndexOf("=") + 3;
                            listEnd = whereClause.Length - 2;
                            paramTypeList = whereClause.Substring(listStart, listEnd - listStart);
                        } else {
                            // This rebuilds the exact name BuildRoutineTable uses on this thread.
                            // That routine table is dropped here and replaced by a one-column
                            // table of parameter types.
                            tempTableName = "_vsiRoutines" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + "_" + System.Threading.Thread.CurrentThread.GetHashCode().ToString();
                            commandParamTypes = connection.CreateCommand();
                            try {
                                commandParamTypes.CommandText = "drop table " + tempTableName;
                                commandParamTypes.ExecuteNonQuery();
                            } catch (Exception e) {
                                // The same 42S02 or 42000 tolerance applies to this drop, which is
                                // not traced.
                                if (!e.Message.Contains("42S02") && !e.Message.Contains("42000"))
                                    throw e;
                            }
                            try {
                                commandParamTypes.CommandText = "select\n" +
                                    "    ifx_param_types(p.procid) as paramtypes\n" +
                                    "from \n" +
                                    "    informix.sysprocedures p \n" +
                                    "where \n" +
                                    whereClause +
                                    "into temp " + tempTableName;
                                commandParamTypes.ExecuteNonQuery();
                            } catch (Exception e) {
                                VsaiDB2Trace.FncData(451, 4, e.StackTrace);
                                throw e;
                            }
                            try {
                                commandParamTypes.CommandText = "select paramtypes from " + tempTableName;
                                DbDataReader paramTypesReader = commandParamTypes.ExecuteReader();
                                // Only the last row read is kept, so if the clause matches several
                                // routines the last one's list is used. No rows leaves the list
                                // empty, and any LIKE parameter past index 0 then fails at the
                                // indexing below.
                                while (paramTypesReader.Read()) {
                                    paramTypeList = paramTypesReader.GetString(0);
                                }
                                paramTypesReader.Close();
                            } catch (Exception e) {
                                throw e;
                            }
                        }

                        // get the value for params out as well.
                        String[] paramTypes = Regex.Split(paramTypeList, RoutinePatterns.TypeListSeparatorPattern);
                        // A LIKE type is resolved by position. The type list must have at least
                        // paramIndex + 1 comma-separated entries, or the index throws and the whole
                        // build is rethrown.
                        typeLower = paramTypes[paramIndex].Trim();
                        typename.Value = typeLower;
                    } else {
                        // In both branches typeLower holds the resolved type, trimmed in the LIKE
                        // branch and lower-cased here, for the locator comparison.
                        typeLower = typename.Value.ToString().ToLower();
                    }

                    // Only these four exact lower-case names are flagged Y; every other type,
                    // parameterized forms included, is flagged N.
                    if (typeLower == "clob" || typeLower == "blob" || typeLower == "text" || typeLower == "byte")
                        as_locator.Value = "Y";
                    else
                        as_locator.Value = "N";

                    // The parameter's full text is parsed again on its own to pick out precision,
                    // scale and direction; a missing precision is stored as length 0.
                    results = new Regex(RoutinePatterns.ParameterPattern).Match(routineGroups["Parameter"].Captures[paramIndex].Value).Groups;
                    if (results["Precision"].Captures.Count > 0)
                        length.Value = int.Parse(results["Precision"].Value);
                    else
                        length.Value = 0;

                    // A scale missing from the parameter text is then looked for in the type with
                    // DateTimeOrIntervalPattern. A failed match gives an empty value, so scale
                    // falls back to 0; non-numeric text would make int.Parse throw and abort the
                    // whole build.
                    if (results["Scale"].Captures.Count > 0) {
                        scaleparam.Value = int.Parse(results["Scale"].Value);
                    } else {
                        match = new Regex(RoutinePatterns.DateTimeOrIntervalPattern).Match(paramType);
                        if (match.Groups["Scale"].Value.Length > 0)
                            scaleparam.Value = int.Parse(match.Groups["Scale"].Value);
                        else
                            scaleparam.Value = 0;
                    }

                    // Ordinals are one-based and count parameters only. Return columns restart at
                    // 1 and are told apart by direction R.
                    ordinal.Value = paramIndex + 1;
                    // A parameter without an explicit direction is stored as IN; an explicit one
                    // is trimmed of surrounding whitespace.
                    if (results["ParamDirection"].Captures.Count > 0)
                        param_direction.Value = results["ParamDirection"].Value.Trim();
                    else
                        param_direction.Value = "IN";

                    commandInsert.ExecuteNonQuery();
                }

                // insert one row for each return column
                for (retcol = 0; retcol < routineGroups["ReturnColumn"].Captures.Count; retcol++) {
                    // This loop reuses every bound parameter from the parameter loop, so each one
                    // is reassigned here before the insert.
                    typename.Value = (coltype = routineGroups["ColumnType"].Captures[retcol].Value);
                    if (new Regex(RoutinePatterns.ByteTextTypePattern).Match(coltype).Captures.Count > 0)
                        typename.Value = coltype.Substring(coltype.Length - 4);

                    typeLower = typename.Value.ToString().ToLower();
                    if (typeLower == "clob" || typeLower == "blob" || typeLower == "text" || typeLower == "byte")
                        as_locator.Value = "Y";
                    else
                        as_locator.Value = "N";

                    // The name is read from this return column's own text; a column without
                    // "as name" is named "<expression>".
                    results = new Regex(RoutinePatterns.ReturnColumnPattern).Match(routineGroups["ReturnColumn"].Captures[retcol].Value).Groups;
                    // This follows the ColumnName group from ReturnColumnPattern.
                    if (results["ColumnName"].Captures.Count > 0)
                        parmname.Value = results["ColumnName"].Value;
                    else
                        parmname.Value = "<expression>";

                    param_direction.Value = "R";
                    // Precision and scale come from ColumnTypePattern. Each missing one falls back
                    // to the matching group of DateTimeOrIntervalPattern applied to the column
                    // type, and then to 0.
                    results = new Regex(RoutinePatterns.ColumnTypePattern).Match(routineGroups["ReturnColumn"].Captures[retcol].Value).Groups;
                    if (results["Precision"].Captures.Count > 0) {
                        length.Value = int.Parse(results["Precision"].Value);
                    } else {
                        match = new Regex(RoutinePatterns.DateTimeOrIntervalPattern).Match(coltype);
                        if (match.Groups["Precision"].Value.Length > 0)
                            length.Value = int.Parse(match.Groups["Precision"].Value);
                        else
                            length.Value = 0;
                    }

                    if (results["Scale"].Captures.Count > 0) {
                        scaleparam.Value = int.Parse(results["Scale"].Value);
                    } else {
                        match = new Regex(RoutinePatterns.DateTimeOrIntervalPattern).Match(coltype);
                        if (match.Groups["Scale"].Value.Length > 0)
                            scaleparam.Value = int.Parse(match.Groups["Scale"].Value);
                        else
                            scaleparam.Value = 0;
                    }

                    // Ordinals start again at 1 for return columns; for example, a routine
                    // returning two columns gets rows 1 and 2 with direction R.
                    ordinal.Value = retcol + 1;
                    commandInsert.ExecuteNonQuery();
                }
            } catch (Exception e) {
                // Any failure in reading, parsing or inserting is traced and rethrown. Rows
                // already inserted stay in the temp table.
                VsaiDB2Trace.FncData(451, 3, e.StackTrace);
                throw e;
            }
        }

	}
}
