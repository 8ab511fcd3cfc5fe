/*
 * Builds two temporary tables on an Informix connection that describe stored routines, and returns
 * their names through out parameters. BuildRoutineTable copies rows for each routine from the
 * system catalog into a temp table, with owner, names, language, type lists, documentation and
 * grant data. It then fills in a return-column count by splitting each routine's return-type list.
 * BuildRoutineParameterTable reads a routine's stored text, parses it with the regular expressions
 * in RoutinePatterns, and inserts one row per parameter and per return column into a temp table it
 * creates with a fixed schema. Both methods first drop any table left from an earlier call under
 * the same name, and the caller then reads the new table by the returned name.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Security.Permissions;

using IBM.Data.Informix;

namespace IBM.Data.Tools.Provider.Informix
{
    /// <summary>
    /// Holds only static helpers and keeps no state of its own, so all context travels through the
    /// connection and the out table names.
    /// </summary>
    public class RoutineIfx
    {

        static internal void
        BuildRoutineTable(
            DbConnection conn,
            char           kind,
            out string toTableName)
        {
            // The name joins the process id and the current thread's hash code, so process 4120
            // with hash 7 gives "_vsiRoutines4120_7". Calls from different threads or processes
            // get different names, while repeated calls from one thread reuse the same name.
            // Because of that reuse, the drop below must come first.
            toTableName = string.Concat(
                "_vsiRoutines",
                Process.GetCurrentProcess().Id.ToString(),
                "_",
                Thread.CurrentThread.GetHashCode().ToString());

            // qcmd is reused for the drop, the select-into and the later reader query; only its
            // CommandText and parameters change between steps.
            DbCommand qcmd = conn.CreateCommand();

            // The do/while(false) and each for loop inside it run exactly once, and each break
            // ends one step. The order drop, create, update matters because each step needs the
            // table state the previous one left.
            do {
                // drop the temp table:
                for ( ; true ; ) {
                    try {
                        qcmd.CommandText =
                            "drop table " +
                            toTableName;
                        qcmd.ExecuteNonQuery();
                    } catch (Exception e) {
                        // SQLSTATE 42S02 (table not found) and 42000 are swallowed so a first
                        // call, when no table exists yet, goes on to create it; any other error
                        // stops the build.
                        if (e.Message.Contains("42S02") ||
                            e.Message.Contains("42000")) {
                            // ignore not found error
                        } else {
                            throw e;
                        }
                    }

                    break;
                } // do forever

                // create the temp table as select * from routine list:
                for ( ; true ; ) {
                    try {
                        // The outer joins keep a routine even when it has no language, body or
                        // authorization row, leaving those columns null. b1 supplies documentation
                        // from rows with datakey 'D', and b2 supplies creation_time from rows with
                        // 'E'. Each sysprocauth row yields its own result row, so a routine
                        // granted several times appears several times. The mode test keeps only
                        // routines whose mode contains an uppercase letter. numRetCols starts as 0
                        // and is filled in by the next step.
                        qcmd.CommandText =
                            "select\n" +
                            "    p.procid,\n" +
                            "    trim(trailing ' ' from p.owner)  as owner,\n" +
                            "    p.procname,\n" +
                            "    nvl(p.specificname, p.procname)  as specificname,\n" +
                            "    p.externalname, \n" +
                            "    p.mode, \n" +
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
                            "into temp " +
                            toTableName;
                        // The single ? marker is bound to kind as a one-character ANSI string and
                        // compared with p.isproc.
                        DbParameter p_kind = qcmd.CreateParameter();
                        p_kind.DbType = DbType.AnsiString;
                        p_kind.Direction = ParameterDirection.Input;
                        p_kind.Value = kind.ToString();
                        qcmd.Parameters.Add(p_kind);
                        qcmd.ExecuteNonQuery();
                        // Clearing the binding leaves qcmd ready for the parameterless reader
                        // query in the update step.
                        qcmd.Parameters.Clear();
                    } catch (Exception e) {
                        throw e;
                    }

                    break;
                } // do forever

                // update numRetCols:
                for ( ; true ; ) {
                    try {
                        // A second command does the updates because qcmd holds the open reader
                        // while the rows are being walked.
                        DbCommand u_cmd = conn.CreateCommand();
                        u_cmd.CommandText =
                            "update " +
                            toTableName +
                            " set numRetCols = ? " +
                            "where procid = ?";
                        // These parameters carry no DbType and are bound by position, so
                        // numRetCols must be added before procid to match the order of the ?
                        // markers.
                        DbParameter p_numRetCols = u_cmd.CreateParameter();
                        u_cmd.Parameters.Add(p_numRetCols);
                        DbParameter p_procid = u_cmd.CreateParameter();
                        u_cmd.Parameters.Add(p_procid);

                        qcmd.CommandText =
                            "select procid, ret_types from " +
                            toTableName;
                        // Every row of the temp table is read, so a routine with several grant
                        // rows is updated once per row, each time with the same count.
                        DbDataReader q_reader = qcmd.ExecuteReader();

                        string[] retTypeParts;

                        string ret_types;

                        for ( ; true ; ) {
                            // try getting the next row:
                            if ( ! q_reader.Read() ) {
                                break;
                            }

                            // Reset on each row so a null ret_types cannot carry over the previous
                            // row's text.
                            ret_types = "";

                            // procid is bound before the null test, but the update runs only for a
                            // non-empty return-type string; routines with null or empty return
                            // types keep numRetCols 0.
                            p_procid.Value = q_reader.GetInt32(0);
                            // A null column comes back as DBNull, detected here by its type name;
                            // GetString would throw on it.
                            if (q_reader[1].GetType().ToString().
                                Equals("System.DBNull")) {
                              // do nothing
                            } else {
                              ret_types = q_reader.GetString(1);
                              if (ret_types.Length > 0) {
                                  // Example: ret_types "integer,decimal(8,2)" splits into 2 pieces,
                                  // so numRetCols becomes 2; a comma inside parentheses does not split.
                                  retTypeParts = Regex.Split(ret_types, RoutinePatterns.TypeListSeparatorPattern);
                                  p_numRetCols.Value = retTypeParts.Length;

                                  // do the update:
                                  u_cmd.ExecuteNonQuery();
                              }
                            }
                        } // do forever

                        // Closing the reader ends the scan; qcmd keeps the select text afterwards.
                        q_reader.Close();
                    } catch (Exception e) {
                        // As in the drop step, 42S02 and 42000 are swallowed, so a missing temp
                        // table ends the update quietly and the caller still receives the name.
                        if (e.Message.Contains("42S02") ||
                            e.Message.Contains("42000")) {
                            // ignore this error
                        } else {
                            throw e;
                        }
                    }

                    break;
                } // do forever
            } while (false) ; // do forever
        } // BuildRoutineTable




        //-----------------------------------------------------
        // this code is being used by our code that fills the 
        // params for a given routine.
        //-----------------------------------------------------
        static internal void
        BuildRoutineParameterTable(
            DbConnection conn,
            string       criterion,
            out string toTableName)
        {

            // Fills a temp table with one row per parameter and return column, parsed from the
            // routine text that criterion selects. The name uses the same process-and-thread
            // scheme as BuildRoutineTable but a different prefix, so both tables can exist at once
            // for one caller.
            toTableName = string.Concat(
                "_vsiRoutineDetails",
                Process.GetCurrentProcess().Id.ToString(),
                "_",
                Thread.CurrentThread.GetHashCode().ToString());

            // qcmd runs the drop, the create and the body query; insertCmd is created only after
            // the body text has been read in full.
            DbCommand qcmd = conn.CreateCommand();
            DbCommand insertCmd;

            // Same single-pass layout as BuildRoutineTable: drop, create, then parse and insert.
            do {
                // drop the temp table:
                for ( ; true ; ) {
                    try {
                        qcmd.CommandText =
                            "drop table " +
                            toTableName;
                        qcmd.ExecuteNonQuery();
                    } catch (Exception e) {
                        // Only 42S02 is swallowed here, unlike BuildRoutineTable, so a drop
                        // failing with 42000 is rethrown.
                        if (e.Message.Contains("42S02")) {
                            // ignore not found error
                        } else {
                            throw e;
                        }
                    }

                    break;
                } // do forever

                // create the temp table as select * from routine param list:
                for ( ; true ; ) {
                    try {
                        // An explicit schema is needed because rows are inserted one by one from
                        // parsed text rather than copied by a select. xtdtypes_owner and
                        // xtdtypes_name are always inserted as null, and codepage as 0.
                        qcmd.CommandText =
                            "create temp table " +
                            toTableName +
                            "(\n" +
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
                        qcmd.ExecuteNonQuery();
                    } catch (Exception e) {
                        throw e;
                    }

                    break;
                } // do forever

                // insert into temp table the params for the routines as 
                // gleaned from the routine bodies:
                for ( ; true ; ) {
                    try {
                        // criterion is pasted verbatim after where and followed by "and", so it
                        // must be a complete condition on p or b, e.g. "p.procname = 'foo'". Only
                        // datakey 'T' rows are read, ordered by procid and seqno, so a routine's
                        // text chunks arrive in sequence.
                        qcmd.CommandText =
                            "select\n" +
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
                            criterion +
                            "    and b.procid = p.procid\n" +
                            "    and (b.datakey = 'T') \n" +
                            "    and p.mode != lower(p.mode) \n" +
                            "order by \n" +
                            "    b.procid, b.seqno";
                        DbDataReader reader = qcmd.ExecuteReader();

                        // Initial capacity is 0x8000 (32768) characters; the builder grows past
                        // that for longer bodies.
                        StringBuilder sb =
                            new StringBuilder(0x8000);
                        string owner;
                        string procName;
                        string specificName;

                        // The names start null so the first row sets them and later rows only add
                        // text.
                        owner = procName = specificName = null;

                        for ( ; true ; ) {
                            // try getting the next row:
                            if (! reader.Read()) { break; }

                            // Names come from the first row only, while every row's text is
                            // appended. If criterion matches several routines, their bodies are
                            // joined into one string under the first routine's names.
                            if (owner == null) {
                                owner = reader.GetString(1);
                                procName = reader.GetString(2);
                                specificName = reader.GetString(3);
                            }
                            // Column 5 is the text chunk; chunks are joined with nothing between
                            // them, in seqno order.
                            sb.Append(reader.GetString(5));
                        } // do forever

                        reader.Close();

                        string routineBody;
                        routineBody = sb.ToString();

                        //
                        // create input parameter command:
                        insertCmd = conn.CreateCommand();
                        // The ten ? markers are bound by position in the order the parameters are
                        // added below: owner, procname, specificname, parmname, typename, length,
                        // scale, ordinal, direction, as_locator.
                        insertCmd.CommandText =
                            "insert into " +
                            toTableName +
                            " ( \n" +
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
                            ")" +
                            "values ( \n" +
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

                        // owner, procname and specificname are bound once and stay the same for
                        // every insert; they are still null if no body row was read.
                        DbParameter p_owner;
                        p_owner = insertCmd.CreateParameter();
                        p_owner.DbType = DbType.AnsiString;
                        p_owner.Direction = ParameterDirection.Input;
                        p_owner.Value = owner;
                        insertCmd.Parameters.Add(p_owner);

                        DbParameter p_procname;
                        p_procname = insertCmd.CreateParameter();
                        p_procname.DbType = DbType.AnsiString;
                        p_procname.Direction = ParameterDirection.Input;
                        p_procname.Value = procName;
                        insertCmd.Parameters.Add(p_procname);

                        DbParameter p_specificname;
                        p_specificname = insertCmd.CreateParameter();
                        p_specificname.DbType = DbType.AnsiString;
                        p_specificname.Direction = ParameterDirection.Input;
                        p_specificname.Value = specificName;
                        insertCmd.Parameters.Add(p_specificname);

                        // The remaining parameters are set afresh for each parameter or return
                        // column before its insert.
                        DbParameter p_parmname;
                        p_parmname = insertCmd.CreateParameter();
                        p_parmname.DbType = DbType.AnsiString;
                        p_parmname.Direction = ParameterDirection.Input;
                        insertCmd.Parameters.Add(p_parmname);

                        DbParameter p_typename;
                        p_typename = insertCmd.CreateParameter();
                        p_typename.DbType = DbType.AnsiString;
                        p_typename.Direction = ParameterDirection.Input;
                        insertCmd.Parameters.Add(p_typename);

                        DbParameter p_length;
                        p_length = insertCmd.CreateParameter();
                        p_length.DbType = DbType.Int32;
                        p_length.Direction = ParameterDirection.Input;
                        insertCmd.Parameters.Add(p_length);

                        DbParameter p_scale;
                        p_scale = insertCmd.CreateParameter();
                        p_scale.DbType = DbType.Int32;
                        p_scale.Direction = ParameterDirection.Input;
                        insertCmd.Parameters.Add(p_scale);

                        DbParameter p_ordinal;
                        p_ordinal = insertCmd.CreateParameter();
                        p_ordinal.DbType = DbType.Int32;
                        p_ordinal.Direction = ParameterDirection.Input;
                        insertCmd.Parameters.Add(p_ordinal);

                        DbParameter p_direction;
                        p_direction = insertCmd.CreateParameter();
                        p_direction.DbType = DbType.AnsiString;
                        p_direction.Direction = ParameterDirection.Input;
                        insertCmd.Parameters.Add(p_direction);

                        DbParameter p_as_locator;
                        p_as_locator = insertCmd.CreateParameter();
                        p_as_locator.DbType = DbType.AnsiString;
                        p_as_locator.Direction = ParameterDirection.Input;
                        insertCmd.Parameters.Add(p_as_locator);

                        Regex reg;
                        Match mc;
                        GroupCollection grpColl;
                        // One match of CreateRoutinePattern over the whole body supplies every
                        // group used below. If it fails, its groups have no captures and both
                        // loops insert nothing.
                        reg = new Regex(RoutinePatterns.CreateRoutinePattern);
                        mc = reg.Match(routineBody);
                        grpColl = mc.Groups;

                        //-------------------------------------------
                        // now start with the in(out) parameters:
                        //-------------------------------------------

                        int idx;
                        int i;
                        String paramType;
                        String lowerType;
                        Regex regDate;
                        Match mcDate;

                        // idx walks the captures of the Parameter group and uses the same position
                        // in the ParameterName and ParameterType captures, so the pattern must
                        // capture one name and one type for each parameter.
                        idx = 0;
                        for ( ; true ; ) {
                            if (idx >= grpColl["Parameter"].Captures.Count) {
                                break;
                            }

                            p_parmname.Value =
                                grpColl["ParameterName"].Captures[idx].Value;

                            p_typename.Value =
                                paramType =
                                    grpColl["ParameterType"].Captures[idx].Value;

                            Regex reg2;
                            Match mc2;
                            GroupCollection grpColl2;

                            // When ByteTextTypePattern matches, the stored type is cut to its last
                            // four characters, so a type ending in "byte" is stored as "byte".
                            // paramType keeps the full text for the date test below.
                            reg2 = new Regex(RoutinePatterns.ByteTextTypePattern);
                            mc2 = reg2.Match(paramType);
                            if (mc2.Captures.Count > 0) {
                                // a byte or text type:
                                p_typename.Value = paramType.Substring(paramType.Length - 4);
                            }

                            // The comparison ignores case, but typename keeps the text's own case;
                            // clob, blob, text and byte get as_locator "Y", and every other type
                            // gets "N".
                            lowerType = p_typename.Value.ToString().ToLower();
                            if (lowerType == "clob") {
                                p_as_locator.Value = "Y";
                            } else if (lowerType == "blob") {
                                p_as_locator.Value = "Y";
                            } else if (lowerType == "text") {
                                p_as_locator.Value = "Y";
                            } else if (lowerType == "byte") {
                                p_as_locator.Value = "Y";
                            } else {
                                p_as_locator.Value = "N";
                            }

                            // The parameter's full declaration is matched again with
                            // ParameterPattern to pull out precision, scale and direction.
                            reg2 = new Regex(RoutinePatterns.ParameterPattern);
                            mc2 = reg2.Match(grpColl["Parameter"].Captures[idx].Value);
                            grpColl2 = mc2.Groups;

                            // Int32.Parse throws on text that is not a number or exceeds the Int32
                            // range, and that aborts the whole build through the catch below.
                            if (grpColl2["Precision"].Captures.Count > 0) {
                                p_length.Value =
                                    Int32.Parse(
                                        grpColl2["Precision"].Value);
                            } else {
                                p_length.Value = 0;
                            }

                            // With no scale in the declaration, the datetime/interval pattern is
                            // tried on the type text, and 0 is stored if that finds nothing
                            // either. For parameters, length has no such fallback; only return
                            // columns use it.
                            if (grpColl2["Scale"].Captures.Count > 0) {
                                p_scale.Value =
                                    Int32.Parse(
                                        grpColl2["Scale"].Value);
                            } else {
                                regDate = new Regex(RoutinePatterns.DateTimeOrIntervalPattern);
                                mcDate = regDate.Match(paramType);
                                if (mcDate.Groups["Scale"].Value.Length > 0) {
                                    p_scale.Value =
                                        Int32.Parse(
                                            mcDate.Groups["Scale"].Value);
                                } else {
                                    p_scale.Value = 0;
                                }
                            }

                            // Ordinals are 1-based: the first parameter gets 1.
                            p_ordinal.Value = (idx + 1);

                            // A parameter without an explicit direction in its declaration is
                            // stored as "IN".
                            if (grpColl2["ParamDirection"].Captures.Count > 0) {
                                p_direction.Value =
                                    grpColl2["ParamDirection"].Value;
                            } else {
                                p_direction.Value = "IN";
                            }

                            // Each insert reuses the bound owner and names together with the
                            // values set in this pass.
                            insertCmd.ExecuteNonQuery();

                            idx++;
                        } // do forever

                        //-------------------------------------------
                        // now the return columns:
                        //-------------------------------------------

                        i = 0;
                        // Return columns restart ordinals at 1 and always get direction "R", so a
                        // parameter and a return column can share an ordinal and are told apart
                        // only by direction.
                        for ( ; true ; ) {
                            if (i >= grpColl["ReturnColumn"].Captures.Count) {
                                break;
                            }

                            // paramType is reused to hold this column's type text for the
                            // byte/text and date/interval tests.
                            p_typename.Value = paramType =
                                grpColl["ColumnType"].Captures[i].Value;

                            Regex reg3;
                            Match mc3;
                            GroupCollection grpColl3;

                            reg3 = new Regex(RoutinePatterns.ByteTextTypePattern);
                            mc3 = reg3.Match(paramType);
                            if (mc3.Captures.Count > 0) {
                                // a byte or text type:
                                p_typename.Value = paramType.Substring(paramType.Length - 4);
                            }

                            lowerType = p_typename.Value.ToString().ToLower();
                            if (lowerType == "clob") {
                                p_as_locator.Value = "Y";
                            } else if (lowerType == "blob") {
                                p_as_locator.Value = "Y";
                            } else if (lowerType == "text") {
                                p_as_locator.Value = "Y";
                            } else if (lowerType == "byte") {
                                p_as_locator.Value = "Y";
                            } else {
                                p_as_locator.Value = "N";
                            }

                            // The name is read from this return column's own text, so a column
                            // without "as name" gets "<expression>" even when others are named.
                            mc3 = new Regex(RoutinePatterns.ReturnColumnPattern).Match(grpColl["ReturnColumn"].Captures[i].Value);
                            if (mc3.Groups["ColumnName"].Captures.Count > 0) {
                                p_parmname.Value =
                                    mc3.Groups["ColumnName"].Value;
                            } else {
                                p_parmname.Value = "<expression>";
                            }

                            p_direction.Value = "R";

                            // ColumnTypePattern is applied to the whole return-column text, not
                            // only to its type.
                            reg3 = new Regex(RoutinePatterns.ColumnTypePattern);
                            mc3 = reg3.Match(grpColl["ReturnColumn"].Captures[i].Value);
                            grpColl3 = mc3.Groups;

                            // Length comes from the column's Precision capture, else from the
                            // datetime/interval pattern's Precision on the type text, else 0.
                            if (grpColl3["Precision"].Captures.Count > 0) {
                                p_length.Value =
                                    Int32.Parse(
                                        grpColl3["Precision"].Value);
                            } else {
                                regDate = new Regex(RoutinePatterns.DateTimeOrIntervalPattern);
                                mcDate = regDate.Match(paramType);
                                if (mcDate.Groups["Precision"].Value.Length > 0) {
                                    p_length.Value =
                                        Int32.Parse(
                                            mcDate.Groups["Precision"].Value);
                                } else {
                                    p_length.Value = 0;
                                }
                            }

                            // Scale follows the same three-step order as length: column pattern,
                            // then datetime/interval pattern, then 0.
                            if (grpColl3["Scale"].Captures.Count > 0) {
                                p_scale.Value =
                                    Int32.Parse(
                                        grpColl3["Scale"].Value);
                            } else {
                                regDate = new Regex(RoutinePatterns.DateTimeOrIntervalPattern);
                                mcDate = regDate.Match(paramType);
                                if (mcDate.Groups["Scale"].Value.Length > 0) {
                                    p_scale.Value =
                                        Int32.Parse(
                                            mcDate.Groups["Scale"].Value);
                                } else {
                                    p_scale.Value = 0;
                                }
                            }

                            p_ordinal.Value = (i + 1);

                            // Every value left over from the parameter loop is overwritten above
                            // before this insert.
                            insertCmd.ExecuteNonQuery();

                            i++;
                        } // do forever
                    } catch (Exception e) {
                        // Any failure in reading, parsing or inserting is passed on to the caller.
                        throw e;
                    }

                    break;
                } // do forever
            } while (false) ; // do forever
        } // BuildRoutineParameterTable

    } // RoutineIfx
} // IBM.Data.Tools.Provider.Informix
