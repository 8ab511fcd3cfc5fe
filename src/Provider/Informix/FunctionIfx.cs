using System;
using System.Data.Common;
using System.Data;
using IBM.Data.Tools.IBMObjects;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.Informix
{
    /// <summary>
    /// Summary description for FunctionIfx
    /// </summary>
    public class FunctionIfx : VSFunc
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsConnection">Database connection object.</param>
        public FunctionIfx(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        /// <summary>
        /// Not yet implemented; returns a query that yields no rows.
        /// </summary>
        /// <returns></returns>
        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            return GetSQLCommand("select '' from sysroutines where 1 = 0");
        }

        /// <summary>
        /// Gets a list of DB objects
        /// </summary>
        /// <returns></returns>
        public override VSCommand GetDbObject()
        {
            string routineTableName;
            // associate functions with their information
            RoutineIfx.BuildRoutineTable(this.DbConnection, 'f', out routineTableName);
            VSCommand cmd = this.GetSQLCommand("select \n    owner as \"FUNCSCHEMA\", \n    procname as \"FUNCNAME\", \n    specificname as \"SPECIFICNAME\", \n    owner as \"DEFINER\", \n    mode as \"ORIGIN\", \n    '' as \"TYPE\", \n    numargs as \"PARM_COUNT\", \n    '' as  \"FENCED\", \n    '' as  \"NULLCALL\", \n    '' as \"CONTAINS_SQL\", \n    langname as \"LANGUAGE\", \n    externalname as \"CLASS\", \n    externalname as \"JAR_ID\", \n    documentation as \"REMARKS\", \n    paramstyle as \"PARM_STYLE\", \n    numRetCols as \"RESULT_COLS\" \nfrom  \n    " + routineTableName + "\norder by 2, 1");
            VsaiDB2Trace.FncData((int)VSDB2FuncTrace.VSDB2TraceFunIfxGetDbObject, VSDB2TraceLevel.Data, cmd.DbCommandInst.CommandText);
            return cmd;
        }

        /// <summary>
        /// Generates the SQL statement to retrieve a comprehensive list of DB2 functions
        /// </summary>
        /// <returns>
        /// A command that will execute the SELECT statement.
        /// </returns>
        public override VSCommand GetDbObjectDetails()
        {
            string sqlFilter = null;
            if (Filter != null)
            {
                sqlFilter = Filter.GetFilterString("FUNCSCHEMA", "FUNCNAME");
            }

            string sql = buildDbObjectDetailsCommand(sqlFilter);

            VsaiDB2Trace.FncData((int)VSDB2FuncTrace.VSDB2TraceFunIfxGetDbObjectDetails, VSDB2TraceLevel.Data, sql);
            return GetSQLCommand(sql);
        }

        private string buildDbObjectDetailsCommand(string filter)
        {
            string routinePartsTableName;

            // With no filter, every routine is taken, so both where clauses stay complete.
            if (filter == null || filter.Length == 0)
            {
                filter = "1 = 1 ";
            }

            // associate functions and their parameters
            RoutineIfx.BuildRoutineParameterTable(this.DbConnection, filter, out routinePartsTableName);
            return
@"SELECT     owner as ""FUNCSCHEMA"", 
    procname as ""FUNCNAME"", 
    specificname as ""SPECIFICNAME"", 
    parmname as ""PARMNAME"", 
    typename as ""TYPENAME"", 
    xtdtypes_owner AS ""UDSCHEMA"", 
    xtdtypes_name as ""SOURCETYPE"", 
    direction as ""ROWTYPE"", 
    length as ""LENGTH"", 
    scale as ""SCALE"", 
    as_locator as ""AS_LOCATOR"", 
    0 as ""CODEPAGE"" FROM 
        " + routinePartsTableName + @"
where " + filter;
        }

        /// <summary>
        /// Gets the parameters of a single function.
        /// </summary>
        /// <param name="schemaName">Schema of the function.</param>
        /// <param name="uniqueName">Specific name of the function.</param>
        /// <returns></returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Cannot be null or 0-length.
            if ((null == schemaName) || (schemaName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData((int)VSDB2FuncTrace.VSDB2TraceFunIfxGetDbObjectDetails, VSDB2TraceLevel.ErrorData, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            // Cannot be 0-length.
            if ((null == uniqueName) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData((int)VSDB2FuncTrace.VSDB2TraceFunIfxGetDbObjectDetails, VSDB2TraceLevel.ErrorData, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            string sqlFilter = "    trim(trailing ' ' from owner) = '"
                             + schemaName.Replace("'", "''")
                             + @"' 
    and trim(trailing ' ' from nvl(specificname, procname)) = '"
                             + uniqueName.Replace("'", "''")
                             + @"' 
";

            return GetSQLCommand(buildDbObjectDetailsCommand(sqlFilter));

        }


        /// <summary>
        /// Gets the result columns of a table function.
        /// </summary>
        /// <param name="schemaName">Schema of the function.</param>
        /// <param name="uniqueName">Specific name of the function.</param>
        /// <returns></returns>
        public override VSCommand GetTableFunctionColumns(string schemaName, string uniqueName)
        {
            // Cannot be null or 0-length.
            if ((null == schemaName) || (schemaName.Length == 0))
            {
#if TRACE
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, "ArgumentException: GetDbObjectDetails");
#endif
                VsaiDB2Trace.FncData((int)VSDB2FuncTrace.VSDB2TraceFunIfxGetTableFunctionColumns, VSDB2TraceLevel.Data, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            // Cannot be 0-length.
            if ((null == uniqueName) || (uniqueName.Length == 0))
            {
#if TRACE
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceError, "ArgumentException: GetDbObjectDetails");
#endif
                VsaiDB2Trace.FncData((int)VSDB2FuncTrace.VSDB2TraceFunIfxGetTableFunctionColumns, VSDB2TraceLevel.Data, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            string sqlFilter = " 0 = 1";

            string sql = buildDbObjectDetailsCommand(sqlFilter);

            VsaiDB2Trace.FncData((int)VSDB2FuncTrace.VSDB2TraceFunIfxGetTableFunctionColumns, VSDB2TraceLevel.Data, sql);
            return GetSQLCommand(sql);
        }

        /// <summary>
        /// Customizes the VSDataTable returned from GetObjects query to include 
        /// data provider features. 
        /// </summary>
        ///
        /// <param name="dt">The VS data table to be customized.</param>
        ///
        protected override void customizeVSDataTable(ref DataTable dt)
        {
            if (null == dt)
            {
                throw new ArgumentException("customizeVSDataTable");
            }
            base.customizeVSDataTable(ref dt);

            if (dt.Columns["CLASS"] == null)
            {
                dt.Columns.Add("CLASS");
                foreach (DataRow r in dt.Rows)
                {
                    r["CLASS"] = "";
                }
            }

            if (dt.Columns["JAR_ID"] == null)
            {
                dt.Columns.Add("JAR_ID");
                foreach (DataRow r in dt.Rows)
                {
                    r["JAR_ID"] = "";
                }
            }

            if (dt.Columns["REMARKS"] == null)
            {
                dt.Columns.Add("REMARKS");
                foreach (DataRow r in dt.Rows)
                {
                    r["REMARKS"] = "";
                }
            }
        }

        /// <summary>
        /// Customize the VSDataTable returned by the queries
        /// sent by GetObjectDetails calls 
        /// </summary>
        /// <param name="dt"></param>
        protected override void customizeVSDataTableDetails(ref DataTable dt)
        {

            if (null == dt)
            {
                throw new ArgumentException("customizeVSDataTable");
            }
            base.customizeVSDataTableDetails(ref dt);

            if (dt.Columns["SOURCETYPE"] == null)
            {
                dt.Columns.Add("SOURCETYPE");
                foreach (DataRow r in dt.Rows)
                {
                    r["SOURCETYPE"] = "";
                }
            }


        }
    }
}
