/*
 * Builds Informix catalog queries that describe indexes, and wraps each SQL string in a command
 * through the inherited GetSQLCommand. There are two query shapes. The details query joins
 * sysindexes, systables and syscolumns and returns one row per index column. The single-object
 * query returns one row per index, with its key column names joined into one string. Filters are
 * spliced into the SQL text with single quotes in supplied names doubled, and the details query
 * expects its filter to begin with AND because it follows the fixed join conditions.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;

using IBM.Data.Informix;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.Informix
{
	/// <summary>
	/// The connection goes to the VSIndex base, which also supplies the Filter and GetSQLCommand
	/// used below.
	/// </summary>
	public class IndexIfx : VSIndex
	{
		#region Constructors & Destructors 
		public IndexIfx(VSConnection vsConnection) : base(vsConnection)
		{
		}
		#endregion
        #region Implementation
        #endregion
		#region Methods
            #region constructors
            #endregion
            #region GetDbObjectDetails methods
            /// <summary>
            /// returns the SQL required to retrieve information about a specific DB object
            /// </summary>
            /// <param name="schemaName">schema name</param>
            /// <param name="uniqueName">unique name</param>
            /// <returns>the SQL statement</returns>
            public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
            {
                // Both names are required; a null or empty one is traced and rejected before any
                // SQL is built.
                if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VS).TraceError, "ArgumentException: GetDbObjectDetails");
                    VsaiDB2Trace.FncData(216, 1, "ArgumentException: GetDbObjectDetails");
                    throw new ArgumentException("GetDbObjectDetails");
                }

                // The names match the table's owner and name (t2), not the index's, so every index
                // on that table is returned; doubling quotes turns a name like a'b into the
                // literal 'a''b'.
                string extraFilter = " AND t2.owner='" + schemaName.Replace("'", "''") + "' AND t2.tabname = '" + uniqueName.Replace("'", "''") + "'";

                return GetSQLCommand(GetDbObjectDetailsSQL(extraFilter));
            }
            #endregion
            #region private methods

            #region GetDbObjectDetails_Ids10_0
            /// <summary>
            /// This routine returns the SQL necessary to detail index information
            /// </summary>
            /// <returns></returns>
            private string GetDbObjectDetailsSQL(string whereclause)
            {
                // Each index row repeats for every syscolumns entry whose colno is among part1 to
                // part16, so an index on columns 2 and 4 yields two rows, and COLSEQ and COLORDER
                // both carry that column number. USER_DEFINED is 0 when the index name starts with
                // a space and 1 otherwise. The where clause is appended right after the join
                // conditions, so it must begin with AND or be empty.
                return "SELECT "
                    + "TRIM(t1.owner) as INDSCHEMA,"
                    + "t1.idxname as INDNAME, "
                    + "TRIM(t2.owner) as TABSCHEMA,"
                    + "t2.tabname as TABNAME,  "
                    + "t1.nunique as UNIQUERULE, "
                    + "t1.idxtype as INDEXTYPE, "
                    + "'UNKNOWN' as IENAME , "
                    + "' ' as REMARKS , "
                    + "' ' as PCTFREE,"
                    + "' ' as MINPCTUSED, "
                    + "' ' as REVERSE_SCANS,  " +
                      "(CASE WHEN SUBSTR(t1.idxname, 1, 1) = ' ' " + 
                    "THEN 0 " + 
                    " ELSE 1 " + 
                    "END) as USER_DEFINED,  " +
                    "TRIM(t3.colname) as COLNAME, " +
                    "t3.colno as COLSEQ, " +
                    "t3.colno as COLORDER, " +
                    "t3.coltype as TYPENAME " +
                " FROM informix.sysindexes t1, informix.systables t2, " +
                  "informix.syscolumns t3" +
                " WHERE t1.tabid=t2.tabid AND t2.tabid=t3.tabid "
                  + "AND t3.colno  IN (part1, part2, part3, part4, part5, part6, part7, part8, part9, part10, " +
                                      "part11, part12, part13, part14, part15, part16) "
                  + whereclause
                  ;
            }
            #endregion

            #region GetDbObject_Base_Informix
            /// <summary>
            /// used as base in conjunction with a filter or where clause
            /// </summary>
            /// <returns></returns>
            public override VSCommand GetDbObject()
            {
                // A null filter concatenates as an empty string, so the query then lists indexes
                // on all tables.
                string sFilter = null;

                if (this.Filter != null)
                {
                    sFilter = this.Filter.GetFilterString("t2.owner", "t2.tabname", true);
                }

                return GetSQLCommand(GetDbObjectDetailsSQL(sFilter));
            }
            #endregion
            #region GetDbObject_Schema_Name_Informix
            /// <summary>
            /// Used to pull information on a particular DB object (index) given a schema and unique name
            /// </summary>
            /// <param name="schemaName"></param>
            /// <param name="uniqueName"></param>
            /// <returns></returns>
            public override VSCommand GetDbObject(string schemaName, string uniqueName)
            {
                string filter = null;
                string sql = null;
                int x;

                if ((schemaName == null) || (schemaName.Length == 0) || (uniqueName == null) || (uniqueName.Length == 0))
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VS).TraceError, "ArgumentException: GetDbObjectDetails");
                    VsaiDB2Trace.FncData(217, 1, "ArgumentException: GetDbObjectDetails");
                    throw new ArgumentException("GetDbObject");
                }

                // Here the owner tested is the index owner (t1) while the name is the table name;
                // the text follows a fixed " AND ".
                filter = "  t1.owner = '" + schemaName.Replace("'", "''") + "' AND t2.tabname = '" + uniqueName.Replace("'", "''") + "'";
                // COLNAMES is one scalar expression. Each term is a subquery over the systables
                // row with tabid 1, yielding the column name when partN is nonzero and '' when it
                // is zero.
                sql = ("SELECT "
                        + "TRIM(t1.owner) as INDSCHEMA, t1.idxname as INDNAME,  "
                        + "TRIM(t2.owner) as TABSCHEMA,  t2.tabname as TABNAME,  "
                        + "(select (CASE WHEN (part1 != 0) " +
                          "THEN ((select TRIM(colname) " +
                          "from syscolumns " +
                          "where tabid  = t2.tabid and colno = part1)) " +
                          "  ELSE '' END) from systables where tabid = 1) " + 
                          
                          " ");
                int index = 2;
                // Terms for part2 to part16 (15 passes, with index equal to x throughout) are
                // joined with ||, each name preceded by a space. Example: part1 = 3, part2 = 5 and
                // the rest 0 gives the name of column 3, a space, then the name of column 5. Only
                // the first name is trimmed.
                for (x = 2; x < 17; x++)
                {
                    sql = sql + " || ( select (CASE WHEN (part" + index + " != 0) " + 
                          "THEN ( ' ' || (select colname from syscolumns " +
                                                  "where tabid  = t2.tabid and colno = part" + index +
                                                                                            " )) " + 
                          "  ELSE '' END) from informix.systables where tabid = 1) ";
                    index++;
                }
                

                sql = sql + " as COLNAMES  ,";
                // UNIQUERULE comes from the constraint on the same table with a matching idxname;
                // an index with no such constraint gets null there.
                sql = sql + "(select constrtype from sysconstraints syscon where syscon.tabid  = t2.tabid " +
                                               "AND syscon.idxname = t1.idxname) as UNIQUERULE, " +
                        "t1.idxtype as INDEXTYPE, " + 
                        " ' ' as IENAME, " + 
                        " ' ' as REMARKS " +
                    " FROM informix.sysindexes t1, informix.systables t2 " +
                    " WHERE t1.tabid=t2.tabid " +

                    " AND " + filter;
                return GetSQLCommand(sql);
            }
            #endregion
            #endregion
			#endregion
	}
}
