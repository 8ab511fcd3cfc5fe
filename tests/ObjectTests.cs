/*
 * Drives the add-in's script templates, identifier converter, index, procedure and function
 * providers, and debugger command builder through a connection from Server.Connect. Each Connect
 * call creates a new server file, so rows one test inserts never reach another. Query results are
 * copied into a DataTable by Rows. Cells then flattens chosen columns into one string, so each
 * expectation checks a whole listing, in order, with one Assert.Equal. Passing a version string
 * replaces the seed's server version. The tests expect that to pick a different procedure provider
 * and to turn debugging off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Informix;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Informix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Object providers, identifiers, script templates and the debugger commands, reached as the
    /// host reaches them: from the connection that Server.Connect gives.
    /// </summary>
    public class ObjectTests
    {
        /// <summary>The command's rows, added one by one (DataTable.Load would merge rows on catalog keys).</summary>
        private static DataTable Rows(VSCommand command)
        {
            // Every column is typed object, so each cell keeps whatever type the reader returned
            // and nothing is converted before Cells turns it into text.
            DataTable table = new DataTable();
            // The reader runs the DbCommand that the VSCommand wraps. The using block closes it
            // once all rows are read, before the table is handed back.
            using (DbDataReader reader = command.DbCommandInst.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(reader.GetName(i), typeof(object));
                // One buffer serves every row. Rows.Add copies the values into a new DataRow, so
                // the next GetValues call does not change rows already added.
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
            }
            return table;
        }

        /// <summary>The given columns of every row, trimmed, cells joined by "|" and rows by ";".</summary>
        private static string Cells(DataTable table, params string[] columns)
        {
            List<string> rows = new List<string>();
            foreach (DataRow row in table.Rows)
            {
                List<string> cells = new List<string>();
                // DBNull becomes the text NULL, which is how a missing remark shows up in
                // expectations such as no_doc|2|NULL. Other values are trimmed, so trailing blanks
                // never affect a comparison. A column name not in the table makes the DataRow
                // indexer throw ArgumentException.
                foreach (string c in columns)
                    cells.Add(row[c] is DBNull ? "NULL" : row[c].ToString().Trim());
                rows.Add(string.Join("|", cells.ToArray()));
            }
            // A table with no rows yields the empty string, which is what the O'Neil% filter case
            // expects.
            return string.Join(";", rows.ToArray());
        }

        /// <summary>
        /// Every script type that has a template must produce text starting with the given prefix.
        /// NEWDIAGRAM has none, so it yields null.
        /// </summary>
        [Theory]
        [InlineData("NEWTABLE", "CREATE TABLE ")]
        [InlineData("NEWPROCEDURE", "CREATE PROCEDURE ")]
        [InlineData("NEWVIEW", "CREATE VIEW ")]
        [InlineData("NEWINDEX", "CREATE INDEX ")]
        [InlineData("NEWUDF", "CREATE FUNCTION ")]
        [InlineData("NEWSCRIPT", "-- ")]
        [InlineData("NEWQUERY", "SELECT ")]
        [InlineData("NEWTRIGGER", "CREATE TRIGGER ")]
        [InlineData("NEWDIAGRAM", null)]
        public void ScriptTemplatesComeFromTheEmbeddedResource(string scriptType, string start)
        {
            VSConnection conn = Server.Connect();
            string script = conn.GenerateScript(scriptType);
            // Support is expected exactly when a template exists, so SupportsScriptType and
            // GenerateScript must agree for every type.
            Assert.Equal(start != null, conn.SupportsScriptType(scriptType));
            if (start == null)
                Assert.Null(script);
            else
                Assert.StartsWith(start, script);
        }

        /// <summary>
        /// WithQuotes quotes a part only when it needs it. customer stays bare, Order Lines gets
        /// quotes, and embedded quotes are doubled: say "hi" becomes "say ""hi""". None joins the
        /// parts raw. Procedures pass schema, name and specific name; only the first two reach the
        /// text, and ForDisplay keeps just the name.
        /// </summary>
        [Theory]
        [InlineData("Table", "informix|customer", DataObjectIdentifierFormat.WithQuotes, "informix.customer")]
        [InlineData("Table", "informix|Order Lines", DataObjectIdentifierFormat.WithQuotes, "informix.\"Order Lines\"")]
        [InlineData("Table", "informix|say \"hi\"", DataObjectIdentifierFormat.WithQuotes, "informix.\"say \"\"hi\"\"\"")]
        [InlineData("Table", "informix|Order Lines", DataObjectIdentifierFormat.None, "informix.Order Lines")]
        [InlineData("Procedure", "informix|add_customer|add_customer", DataObjectIdentifierFormat.WithQuotes, "informix.add_customer")]
        [InlineData("Procedure", "informix|add_customer|add_customer", DataObjectIdentifierFormat.ForDisplay, "add_customer")]
        [InlineData("Procedure", "add_customer", DataObjectIdentifierFormat.ForDisplay, "add_customer")]
        public void IdentifiersConvertToText(string type, string parts, DataObjectIdentifierFormat format, string expected)
        {
            // The converter is requested with a fresh DataConnection and must be the Ifx
            // converter, because ConvertToString with a format is called on that type.
            AdoDotNetObjectIdentifierConverter converter = Server.Connect().GetObjectIdentifierConvertor(new DataConnection());
            IfxObjectIdentifierConverter ifx = Assert.IsType<IfxObjectIdentifierConverter>(converter);
            // The parts travel as one '|' string in the test data and are split back into an array
            // here.
            Assert.Equal(expected, ifx.ConvertToString(type, parts.Split('|'), format));
        }

        [Fact]
        public void ATwoPartProcedureTakesTheSchemaOfTheLastThreePartOne()
        {
            // A single converter instance serves all three calls, so whatever the first call
            // leaves behind is visible to the next two; the order of the calls matters.
            IfxObjectIdentifierConverter ifx = (IfxObjectIdentifierConverter)Server.Connect().GetObjectIdentifierConvertor(new DataConnection());
            // The result is discarded; this call only sets the schema that the next call relies
            // on.
            ifx.ConvertToString("Procedure", new object[] { "sales", "add_customer", "add_customer" }, DataObjectIdentifierFormat.WithQuotes);
            Assert.Equal("sales.add_customer",
                ifx.ConvertToString("Procedure", new object[] { "add_customer", "add_customer" }, DataObjectIdentifierFormat.WithQuotes));
            // Here the pair other, thing comes out as other.thing, so the remembered sales schema
            // is not applied to it.
            Assert.Equal("other.thing",
                ifx.ConvertToString("Procedure", new object[] { "other", "thing" }, DataObjectIdentifierFormat.WithQuotes));
        }

        /// <summary>
        /// Unquoted parts are lowercased (INFORMIX.Customer gives informix|customer), quoted parts
        /// keep their case, and a dot inside quotes does not split: "a.b".c gives a.b|c.
        /// </summary>
        [Theory]
        [InlineData("informix.\"Order Lines\"", "informix|Order Lines")]
        [InlineData("INFORMIX.Customer", "informix|customer")]
        [InlineData("\"a.b\".c", "a.b|c")]
        public void IdentifierTextParsesIntoParts(string text, string expected)
        {
            AdoDotNetObjectIdentifierConverter converter = Server.Connect().GetObjectIdentifierConvertor(new DataConnection());
            // ConvertToArray returns object parts; each is cast to string and joined so the whole
            // result compares as one value.
            Assert.Equal(expected, string.Join("|", Array.ConvertAll(converter.ConvertToArray("Table", text), p => (string)p)));
        }

        [Fact]
        public void IndexesListWithTheirColumns()
        {
            VSConnection conn = Server.Connect();
            VSIndex indexes = conn.IndexObjectProvider;
            // The provider must be IndexIfx, since the column names checked below are that
            // provider's.
            Assert.IsType<IndexIfx>(indexes);

            // The unfiltered list has one row per index column, so ix_cust_name appears twice, for
            // fname and lname. USER_DEFINED is 0 for 100_1 and 101_2 and 1 for the ix_ indexes.
            Assert.Equal("100_1|customer_num|0;ix_cust_name|fname|1;ix_cust_name|lname|1;101_2|order_num|0;ix_orders_cust|customer_num|1",
                Cells(Rows(indexes.GetDbObject()), "INDNAME", "COLNAME", "USER_DEFINED"));
            // Filtered by schema and table, the list has one row per index instead. COLNAMES holds
            // all of that index's columns, as "lname fname", and UNIQUERULE is P, or NULL for the
            // plain index.
            Assert.Equal("100_1|customer_num|P;ix_cust_name|lname fname|NULL",
                Cells(Rows(indexes.GetDbObject("informix", "customer")), "INDNAME", "COLNAMES", "UNIQUERULE"));
            // The details for orders give one row per index column, with INDEXTYPE U and D for the
            // two indexes.
            Assert.Equal("101_2|order_num|U;ix_orders_cust|customer_num|D",
                Cells(Rows(indexes.GetDbObjectDetails("informix", "orders")), "INDNAME", "COLNAME", "INDEXTYPE"));
        }

        /// <summary>
        /// cust% keeps the customer table's index rows, including 100_1, whose own name does not
        /// match the pattern. O'Neil% contains a quote and must return no rows instead of failing.
        /// A null pattern filters nothing.
        /// </summary>
        [Theory]
        [InlineData("cust%", "100_1;ix_cust_name;ix_cust_name")]
        [InlineData("O'Neil%", "")]
        [InlineData(null, "100_1;ix_cust_name;ix_cust_name;101_2;ix_orders_cust")]
        public void TheConnectionsFilterNarrowsTheIndexList(string namePattern, string expected)
        {
            VSConnection conn = Server.Connect();
            FilterInfo filter = new FilterInfo();
            filter.NamePattern = namePattern;
            // The filter is added before the provider is fetched on the next line, and the
            // provider's listing must reflect it.
            conn.AddConnection(filter);
            Assert.Equal(expected, Cells(Rows(conn.IndexObjectProvider.GetDbObject()), "INDNAME"));
        }

        /// <summary>
        /// The method is chosen by name so one theory covers both queries. Either one must throw
        /// ArgumentException when its schema or name is empty.
        /// </summary>
        [Theory]
        [InlineData("GetDbObject", "", "customer")]
        [InlineData("GetDbObjectDetails", "informix", "")]
        public void IndexQueriesRejectEmptyNames(string method, string schema, string name)
        {
            VSIndex indexes = Server.Connect().IndexObjectProvider;
            Assert.Throws<ArgumentException>(() =>
            {
                if (method == "GetDbObject")
                    indexes.GetDbObject(schema, name);
                else
                    indexes.GetDbObjectDetails(schema, name);
            });
        }

        /// <summary>
        /// With the seed's version the connection hands out ProcedureIfx1170; with 10.00.0000 it
        /// hands out ProcedureIfx. Both must parse the same parameters from the routine text.
        /// </summary>
        [Theory]
        [InlineData(null, "ProcedureIfx1170")]
        [InlineData("10.00.0000", "ProcedureIfx")]
        public void ProcedureParametersAreParsedFromTheRoutineText(string version, string providerType)
        {
            VSProc procs = Server.Connect(version).ProcFolderProvider;
            Assert.Equal(providerType, procs.GetType().Name);

            // The lookup is by schema and procedure name, and parm_count is 4 for add_customer.
            Assert.Equal("add_customer|4", Cells(Rows(procs.GetDbObject("informix", "add_customer")), "PROCNAME", "parm_count"));
            // Each parameter keeps its declared type and length in order. The output one reads out
            // with LENGTH 0, next to IN for the inputs.
            Assert.Equal("p_fname|char|15|IN|1;p_lname|char|15|IN|2;p_city|varchar|15|IN|3;p_customer_num|integer|0|out|4",
                Cells(Rows(procs.GetDbObjectDetails("informix", "add_customer")), "PARMNAME", "TYPENAME", "LENGTH", "PARM_MODE", "ORDINAL"));
            // An empty procedure name must throw, just as it does for indexes.
            Assert.Throws<ArgumentException>(() => procs.GetDbObjectDetails("informix", ""));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("10.00.0000")]
        public void ProceduresAreListedWithTheirLanguageAndRemarks(string version)
        {
            // Both provider types must give the same listing row, down to the language and the
            // remark text.
            VSProc procs = Server.Connect(version).ProcFolderProvider;
            Assert.Equal("informix|add_customer|add_customer|4|spl|Adds a customer and hands back its number.",
                Cells(Rows(procs.GetDbObject()), "PROCSCHEMA", "PROCNAME", "SPECIFICNAME", "PARM_COUNT", "LANGUAGE", "REMARKS"));
        }

        [Fact]
        public void FunctionsAreListedWithTheirReturnColumns()
        {
            VSConnection conn = Server.Connect();
            // A function added to the server file, with no documentation row and no grant, is listed too.
            conn.CreateCommand("insert into sysprocedures values ('no_doc', 'informix', 4, 'O', 0, 'f', null, null, 'I', 2, 0);"
                + "insert into sysprocbody values (4, 'T', 1, 'create function informix.no_doc() returning integer as a, lvarchar(40) as b;"
                + " return 1, ''x''; end function;')", CommandType.Text).DbCommandInst.ExecuteNonQuery();
            // The provider is fetched after the insert, and its listing must include the new row.
            VSFunc funcs = conn.FuncFolderProvider;

            // RESULT_COLS counts the columns a function returns, so no_doc gives 2. Its missing
            // documentation row leaves REMARKS as NULL.
            Assert.Equal("customer_orders|3|The orders of one customer since a date.;no_doc|2|NULL;order_total|1|Sum of the orders of one customer.",
                Cells(Rows(funcs.GetDbObject()), "FUNCNAME", "RESULT_COLS", "REMARKS"));
            // The name argument matches order_total_sum, the specific name, and the row reports
            // order_total as the function name.
            Assert.Equal("order_total|order_total_sum|1", Cells(Rows(funcs.GetDbObject("informix", "order_total_sum")), "FUNCNAME", "SPECIFICNAME", "RESULT_COLS"));
        }

        [Theory]
        [InlineData(IfxType.Blob, true)]
        [InlineData(IfxType.Integer, false)]
        public void LargeParametersAreTheLobTypes(IfxType type, bool large)
        {
            VSProc procs = Server.Connect().ProcFolderProvider;
            IfxParameter p = new IfxParameter();
            p.IfxType = type;
            // Blob counts as large and Integer does not, and neither counts as XML while DbType is
            // left as set by IfxType.
            Assert.Equal(large, procs.IsLarge(p));
            Assert.False(procs.IsXml(p));
            // Setting DbType to Xml after IfxType is enough for IsXml to answer true.
            p.DbType = DbType.Xml;
            Assert.True(procs.IsXml(p));
        }

        [Theory]
        [InlineData(null, true, typeof(IfxException))]
        [InlineData("10.00.0000", false, typeof(NotSupportedException))]
        public void DebuggingNeedsTheServersDebuggerCommands(string version, bool offered, Type launchError)
        {
            VSProc procs = Server.Connect(version).ProcFolderProvider;
            bool visible, enabled;
            // With the seed's version the debug command is both visible and enabled; with
            // 10.00.0000 it is neither.
            procs.QueryStatusDebug("add_customer", "informix", "add_customer", out visible, out enabled);
            Assert.Equal(offered, visible);
            Assert.Equal(offered, enabled);
            // The stand-in server has no debugger procedures, so the session manager lookup fails there.
            Exception e = Assert.ThrowsAny<Exception>(() => procs.LaunchDebugger("add_customer", "informix", "add_customer"));
            // The exception type separates the two cases. When debugging is offered, the failure
            // is an IfxException raised from the lookup call; otherwise launching throws
            // NotSupportedException.
            Assert.IsType(launchError, e);
            if (offered)
                Assert.Contains("DBG_LookupSessionManager", e.Message);
        }

        /// <summary>
        /// Parameters have ROWTYPE IN and return columns have R. An unnamed return column is listed
        /// as &lt;expression&gt;. A decimal return reports LENGTH 8 and SCALE 2.
        /// </summary>
        [Theory]
        [InlineData("order_total_sum", "p_customer_num|integer|IN|0|0;<expression>|decimal|R|8|2")]
        [InlineData("customer_orders", "p_customer_num|integer|IN|0|0;p_since|date|IN|0|0;order_num|integer|R|0|0;order_date|date|R|0|0;total_price|decimal|R|8|2")]
        public void FunctionParametersAndReturnColumnsAreParsedFromTheRoutineText(string specificName, string expected)
        {
            VSFunc funcs = Server.Connect().FuncFolderProvider;
            Assert.IsType<FunctionIfx>(funcs);
            // GetVSDataTableDetails takes the command from GetDbObjectDetails and returns a table
            // directly, so Rows is not used here.
            DataTable table = funcs.GetVSDataTableDetails(funcs.GetDbObjectDetails("informix", specificName));
            Assert.Equal(expected, Cells(table, "PARMNAME", "TYPENAME", "ROWTYPE", "LENGTH", "SCALE"));
            // SOURCETYPE is not compared, but the table must still carry the column.
            Assert.NotNull(table.Columns["SOURCETYPE"]);
        }

        [Fact]
        public void ReturnTypesEndingInSecondOrSerial8AreParsedWhole()
        {
            VSConnection conn = Server.Connect();
            // The return list mixes a type ending in second, a serial8 column with an alias, and
            // an unaliased integer. These are the cases where a type could be cut short or run
            // into the alias.
            conn.CreateCommand("insert into sysprocedures values ('stamps', 'informix', 5, 'O', 1, 'f', null, null, 'I', 2, 0);"
                + "insert into sysprocbody values (5, 'T', 1, 'create function informix.stamps(p_at datetime year to second)"
                + " returning serial8 as id, integer, datetime year to second as at; return 1, 2, p_at; end function;')", CommandType.Text).DbCommandInst.ExecuteNonQuery();
            VSFunc funcs = conn.FuncFolderProvider;

            // datetime year to second stays whole for both the parameter and the return column,
            // serial8 keeps its alias id, and the bare integer becomes <expression>.
            Assert.Equal("p_at|datetime year to second|IN;id|serial8|R;<expression>|integer|R;at|datetime year to second|R",
                Cells(Rows(funcs.GetDbObjectDetails("informix", "stamps")), "PARMNAME", "TYPENAME", "ROWTYPE"));
        }

        [Fact]
        public void RoutineDetailsWithNoFilterAreListed()
        {
            VSConnection conn = Server.Connect();
            // The overloads without schema or name must list details for every routine, so both
            // providers return at least one row.
            Assert.NotEqual(0, Rows(conn.FuncFolderProvider.GetDbObjectDetails()).Rows.Count);
            Assert.NotEqual(0, Rows(conn.ProcFolderProvider.GetDbObjectDetails()).Rows.Count);
        }

        [Fact]
        public void TableFunctionColumnsComeBackEmpty()
        {
            VSFunc funcs = Server.Connect().FuncFolderProvider;
            // The query returns no rows, but its columns are still present.
            DataTable table = Rows(funcs.GetTableFunctionColumns("informix", "customer_orders"));
            Assert.Equal(0, table.Rows.Count);
            Assert.NotNull(table.Columns["PARMNAME"]);
            // An empty schema must throw, as an empty name does for the other queries.
            Assert.Throws<ArgumentException>(() => funcs.GetTableFunctionColumns("", "customer_orders"));
        }

        [Theory]
        [InlineData("GetInitializeClientCommand", "SYSPROC.DBG_InitializeClient", "HOST PORT XMLREQUEST XMLREPLY:Output")]
        [InlineData("GetRecvClientReportsCommand", "SYSPROC.DBG_RecvClientReports", "HOST PORT XMLREQUEST XMLREPLY:Output XMLDATA:Output BINDATA:Output")]
        [InlineData("GetSendClientCommandsCommand", "SYSPROC.DBG_SendClientCommands", "HOST PORT XMLREQUEST XMLDATA BINDATA XMLREPLY:Output")]
        [InlineData("GetSendClientRequestsCommand", "SYSPROC.DBG_SendClientRequests", "HOST PORT XMLREQUEST XMLREPLY:Output")]
        [InlineData("GetTerminateClientCommand", "SYSPROC.DBG_TerminateClient", "HOST PORT XMLREQUEST XMLREPLY:Output")]
        [InlineData("GetEndSessionManagerCommand", "SYSPROC.DBG_EndSessionManager", "HOST PORT XMLREPLY:Output")]
        [InlineData("GetLookupSessionManagerCommand", "SYSPROC.DBG_LookupSessionManager", "HOST:Output PORT:Output")]
        [InlineData("GetPingSessionManagerCommand", "SYSPROC.DBG_PingSessionManager", "HOST PORT XMLREPLY:Output")]
        [InlineData("GetRunSessionManagerCommand", "SYSPROC.DBG_RunSessionManager", "PORT IDLETIMEOUT XMLREPLY:Output")]
        public void DebuggerCommandsAreBuiltOnceWithTheirParameters(string getter, string procedure, string parameters)
        {
            DebuggerCommandBuilder builder = Server.Connect().GetDebuggerCommandBuilder();
            Assert.IsType<DB2UnifiedDebuggerCommandBuilder>(builder);
            // Each getter is found by name on the base class and invoked by reflection, so one
            // theory covers all nine.
            MethodInfo get = typeof(DebuggerCommandBuilder).GetMethod(getter);
            VSCommand cmd = (VSCommand)get.Invoke(builder, null);

            Assert.Equal(procedure, cmd.DbCommandInst.CommandText);
            Assert.Equal(CommandType.StoredProcedure, cmd.DbCommandInst.CommandType);
            List<string> names = new List<string>();
            foreach (DbParameter p in cmd.DbCommandInst.Parameters)
                names.Add(p.ParameterName + (p.Direction == ParameterDirection.Output ? ":Output" : ""));
            Assert.Equal(parameters, string.Join(" ", names.ToArray()));
            // A second call must return the very same command, so each getter builds its command
            // once and then reuses it.
            Assert.Same(cmd, get.Invoke(builder, null));
        }
    }
}
