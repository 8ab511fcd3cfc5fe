/*
 * Builds the catalog queries for procedures on IDS 11.70 and later. Each public method first has
 * RoutineIfx1170 build a routine or parameter table on the connection, then wraps a select over
 * that table in GetSQLCommand, renaming its columns to the result names the procedure lists
 * expect. Columns the catalog lacks are filled with constants such as '' or 0. The two
 * GetDbObjectDetails overloads differ only in the condition they hand to GetDbObjectDetailsBase.
 */
using System;

using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.Informix
{
    /// <summary>
    /// Procedure provider for IDS 11.70 and later: the same lists as ProcedureIfx, with the
    /// routine and parameter tables built by RoutineIfx1170.
    /// </summary>
    public class ProcedureIfx1170 : ProcedureIfx
    {
        public ProcedureIfx1170(VSConnection vsConnection) : base(vsConnection)
        {
        }

        /// <summary>Lists every procedure from the 11.70 routine table.</summary>
        public override VSCommand GetDbObject()
        {
            string routineTable;

            // The table name comes back through routineTable and is spliced into the from clause,
            // so the build must run before the query text is made.
            RoutineIfx1170.BuildRoutineTable(this.DbConnection, 't', out routineTable);
            // Order by 2, 1 sorts by PROCNAME first, then by PROCSCHEMA.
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

        /// <summary>Lists the parameters and return columns of one procedure.</summary>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Both names are required; a null or empty one throws before any table is built.
            if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
            {
                throw new ArgumentException("GetDbObjectDetails");
            }

            // Single quotes are doubled, so a schema ab'c becomes the literal 'ab''c'. Owner is
            // compared with its trailing blanks trimmed, and nvl falls back to procname when
            // specificname is null.
            return GetSQLCommand(GetDbObjectDetailsBase(
                "    TRIM(trailing ' ' from owner) = '" + schemaName.Replace("'", "''") + "'\n" +
                " and TRIM(trailing ' ' from nvl(specificname, procname)) = '" + uniqueName.Replace("'", "''") + "'\n"));
        }

        /// <summary>Lists the parameters of the procedures the filter selects.</summary>
        public override VSCommand GetDbObjectDetails()
        {
            string filter = null;
            if (this.Filter != null)
            {
                filter = this.Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
            }
            // The SQLJ exclusion is appended to the filter built from Filter, or starts a where
            // clause of its own when that filter is null or empty.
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

        /// <summary>The parameter query over the table RoutineIfx1170 builds for the condition.</summary>
        private string GetDbObjectDetailsBase(string extraFilter)
        {
            string routineParameterTable;

            // A null or empty condition becomes "1 = 1 ", so the parameter table is always built
            // with a condition, one that selects every row.
            RoutineIfx1170.BuildRoutineParameterTable(this.DbConnection, string.IsNullOrEmpty(extraFilter) ? "1 = 1 " : extraFilter, out routineParameterTable);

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
    }
}
