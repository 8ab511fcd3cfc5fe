/*
 * Supplies Informix SQL for listing stored routines and their parameters, returning each query as
 * a command from the inherited GetSQLCommand; it also classifies parameters and forwards debugger
 * requests. Routine lists come either from a table expression built by
 * RoutineIfx.BuildRoutineTable or directly from sysprocedures. Parameter details always go through
 * RoutineIfx.BuildRoutineParameterTable with a filter string. Names are compared after trailing
 * spaces are trimmed, and they match the specific name when one exists, otherwise the procedure
 * name. Source text is not fetched.
 */
using System;
using System.Data;
using System.Data.Common;

using IBM.Data.Informix;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.Informix
{
	/// <summary>
	/// The VSProc base holds the connection and Filter used here and supplies GetSQLCommand.
	/// </summary>
	public class ProcedureIfx : VSProc
	{
		#region Constructors & Destructors 
		public ProcedureIfx(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion
        #region Implementation
        #endregion
		#region Methods
            #region Source retrieval
            /// <summary>
            /// Provides the SQL to retrieve the source of an SQL routine
            /// 
            /// </summary>
            /// <param name="owner">schema name</param>
            /// <param name="uniqueName">unique name</param>
            /// <returns>the SQL</returns>
            public override VSCommand GetSourceSQL(string owner, string uniqueName)
            {
                // The condition 1 = 0 makes the command return a single empty column with no rows.
                return GetSQLCommand("select '' from sysroutines where 1 = 0");
            }
            #endregion
            #region GetDbObject variants

            /// <summary>
            /// base routine for connection; used in conjunction to alter where clause
            /// </summary>
            /// <returns>the SQL</returns>
            public override VSCommand GetDbObject()
            {
                string routineTable;

                // RoutineIfx writes the table expression into routineTable, which is placed
                // verbatim after FROM; ordering by columns 2 and 1 sorts by routine name, then
                // schema.
                RoutineIfx.BuildRoutineTable(this.DbConnection, 't', out routineTable);
                return GetSQLCommand(
                    "select \n" +
                    "    owner as \"PROCSCHEMA\", \n" +
                    "    procname as \"PROCNAME\", \n" +
                    "    specificname as \"SPECIFICNAME\", \n" +
                    "    owner as \"DEFINER\", \n" +
                    "    numargs as \"PARM_COUNT\", \n" +
                    "    '' as  \"FENCED\", \n" +
                    "    langname as \"LANGUAGE\", \n" +
                    "    externalname as \"CLASS\", \n" +
                    "    externalname as \"JAR_ID\", \n" +
                    "    paramstyle as \"PARM_STYLE\", \n" +
                    "    '' as \"CONTAINS_SQL\", \n" +
                    "    'M' as \"PROGRAM_TYPE\", \n" +
                    "    0 as \"RESULT_SETS\", \n" +
                    "    documentation as \"REMARKS\", \n" +
                    "    '' as \"PACKAGENAME\" \n" +
                 "from  \n" +
                    "    " + routineTable + "\n" + 
                 "order by 2, 1");

            }
            /// <summary>
            /// Alteration of <b>GetDbObject</b>
            /// </summary>
            /// <param name="extraFilter">where clause</param>
            /// <returns>the SQL that makeup this routine</returns>
            private VSCommand GetDbObjectBase(string extraFilter)
            {
                // The filter sits between where and order by with no separator, so it must be
                // non-empty and end in whitespace; both callers end it with a newline. PROCNAME
                // falls back to procname when specificname is null, matching how the filters
                // compare names.
                return GetSQLCommand(
                    "SELECT \n" +
                    "    owner as \"PROCSCHEMA\",  \n" +
                    "    nvl(specificname, procname) as \"PROCNAME\",  \n" +
                    "    specificname as \"SPECIFICNAME\", \n" +
                    "    owner as \"DEFINER\", \n" +
                    "    numargs as parm_count, \n" +
                    "    '' as \"FENCED\", \n" +
                    "    '' as \"LANGUAGE\", \n" +
                    "    '' as \"CLASS\", \n" +
                    "    '' as \"JAR_ID\", \n" +
                    "    paramstyle as \"PARM_STYLE\", \n" +
                    "    '' as \"CONTAINS_SQL\", \n" +
                    "    '' as \"PROGRAM_TYPE\", \n" +
                    "    0 as \"RESULT_SETS\", \n" +
                    "    '' as \"REMARKS\", \n" +
                    "    '' as \"PACKAGENAME\"  \n" +
                    "from  sysprocedures \n" +
                    "where \n" + extraFilter +
                    "order by \n" +
                    "    PROCNAME, PROCSCHEMA \n"
                );

            }

            /// <summary>
            /// HERE IS A VARIANT OF GetDbObject
            /// </summary>
            /// <param name="schemaName">schema name</param>
            /// <param name="uniqueName">unique name</param>
            /// <returns></returns>
            public override VSCommand GetDbObject(string schemaName, string uniqueName)
            {
                string extraFilter;
                // Names are not checked here, and a null one escapes to null and concatenates as
                // an empty literal. Trailing blanks are trimmed from the stored values so padded
                // owner or name values still equal the supplied text.
                extraFilter = "    TRIM(trailing ' ' from owner) = '" + EscapeLiteral(schemaName) + "'\n" +
                              " and TRIM(trailing ' ' from nvl(specificname, procname)) = '" + EscapeLiteral(uniqueName) + "'\n";

                return GetDbObjectBase(extraFilter);
            }
            #endregion
            #region GetDbObjectDetails variants

            /// <summary>
            /// Provides the SQL required to retrieve routine parameters
            /// </summary>
            /// <param name="schemaName">schema name</param>
            /// <param name="uniqueName">unique name (specific name)</param>
            /// <returns>the SQL</returns>
            public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
            {
                // Unlike GetDbObject, this overload traces and rejects null or empty names before
                // building the filter.
                if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VS).TraceError, "ArgumentException: GetDbObjectDetails");
                    VsaiDB2Trace.FncData(218, 1, "ArgumentException: GetDbObjectDetails");
                    throw new ArgumentException("GetDbObjectDetails");
                }
                string extraFilter;

                // Same filter as GetDbObject, but it is handed to the parameter-table builder
                // instead of being run against sysprocedures.
                extraFilter = "    TRIM(trailing ' ' from owner) = '" + EscapeLiteral(schemaName) + "'\n" +
                              " and TRIM(trailing ' ' from nvl(specificname, procname)) = '" + EscapeLiteral(uniqueName) + "'\n";

                return GetSQLCommand(GetDbObjectDetailsBase(extraFilter));
            }

            /// <summary>
            /// Retrieves routine parameter details based on filter
            /// </summary>
            /// <returns></returns>
            public override VSCommand GetDbObjectDetails()
            {
                string filter = null;
                if (this.Filter != null)
                {
                    // The filter is expressed on the output aliases PROCSCHEMA and PROCNAME rather
                    // than catalog column names.
                    filter = this.Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
                }
                // When system schemas are excluded, SQLJ is ruled out: as a fresh where clause if
                // there was no filter text, otherwise joined on with and.
                if ((this.Filter != null) && this.Filter.ExcludeSystemSchemas)
                {
                    if ((filter == null) || (filter.Length == 0))
                    {
                        filter = " where PROCSCHEMA not in 'SQLJ' ";
                    }
                    else
                    {
                        filter += " and PROCSCHEMA not in 'SQLJ'";
                    }
                }
                return GetSQLCommand(GetDbObjectDetailsBase(filter));
            }
            #endregion

            #region private methods
            /// <summary>
            /// Builds the SQL sproc parameter details
            /// </summary>
            /// <param name="extraFilter">where clause</param>
            /// <returns>The SQL required to retrieve routine parameter details</returns>
            private string GetDbObjectDetailsBase(string extraFilter)
            {
                string routineParameterTable;

                // A null or empty filter becomes a condition that always holds, so the parameter
                // table is built unfiltered.
                if (extraFilter == null || extraFilter.Length == 0)
                {
                    extraFilter = "1 = 1 ";
                }

                // The filtered parameter table expression comes back through routineParameterTable
                // and is what the select below reads from.
                RoutineIfx.BuildRoutineParameterTable(this.DbConnection, extraFilter, out routineParameterTable);

                // NULLS is always 'Y' and the code-page and binary columns are always 0; rows sort
                // by routine name, then schema.
                return ("SELECT \n" +
                    "    owner as \"PROCSCHEMA\",  \n" +
                    "    procname as \"PROCNAME\",  \n" +
                    "    parmname as \"PARMNAME\", \n" +
                    "    specificname as \"SPECIFICNAME\", \n" +
                    "    ordinal as \"ORDINAL\",  \n" +
                    "    typename as \"TYPENAME\",  \n" +
                    "    xtdtypes_owner as \"UDSCHEMA\",  \n" +
                    "    xtdtypes_name as \"SOURCETYPE\",  \n" +
                    "    'Y' as \"NULLS\",  \n" +
                    "    length as \"LENGTH\",  \n" +
                    "    scale as \"SCALE\",  \n" +
                    "    direction as \"PARM_MODE\",  \n" +
                    "    as_locator as \"AS_LOCATOR\",  \n" +
                    "    0 as \"PCODEPAGE\",  \n" +
                    "    0 as \"ISBINARYDATA\",  \n" +
                    "    0 as \"DBCS_CODEPAGE\"  \n" +
                    "from  \n" +
                    "    " + routineParameterTable + "\n" +
                    "order by 2, 1");
            }

            /// <summary>
            /// Doubles single quotes so the value stays one SQL literal, for example a'b becomes
            /// a''b; null passes through as null.
            /// </summary>
            private static string EscapeLiteral(string value)
            {
                return (value == null) ? null : value.Replace("'", "''");
            }
            #endregion
            public override bool IsLarge(DbParameter parameter)
            {
                // The cast throws InvalidCastException for any parameter that is not an
                // IfxParameter.
                IfxParameter ifxParameter = (IfxParameter)parameter;

                // Blob, Clob, LVarChar and the numeric codes 216 and 217 count as large; every
                // other type code returns false.
                switch ((int)ifxParameter.IfxType)
                {
                    case (int)IfxType.Blob:
                    case (int)IfxType.Clob:
                    case (int)IfxType.LVarChar:
                    case 216:
                    case 217:
                        return true;
                }
                return false;
            }

            public override bool IsXml(DbParameter parameter)
            {
                IfxParameter ifxParameter = (IfxParameter)parameter;
                // A parameter counts as XML when either its DbType is Xml or its Informix type
                // code is 226.
                if (ifxParameter.DbType != System.Data.DbType.Xml && (int)ifxParameter.IfxType != 226)
                {
                    return false;
                }
                return true;
            }
            #endregion

		#region Interface methods
         
        public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
        {
            // Both flags start false and are then set by DebugLaunch through its out parameters.
            visible = enabled = false;
            DebugLaunch.QueryStatusDebug(this.VsConnectionInst, procedureName, procedureSchema, specificName, out visible, out enabled);
        }

        public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName)
        {
            // Launching is delegated together with this object's connection.
            DebugLaunch.LaunchDebugger(this.VsConnectionInst, procedureName, procedureSchema, specificName);
        }
		#endregion
	}

}
