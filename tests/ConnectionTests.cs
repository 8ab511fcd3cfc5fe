/*
 * Tests for the Informix provider classes, run against stub servers that Server sets up, each
 * backed by a SQLite file. Most theories take an is3002 flag so that NewProvider runs the same
 * assertions against both IfxVSCommonProvider and IfxVSCommonProvider3002. A typical test creates
 * a fresh server with Server.Create or Server.Connect. It then gets connections, adapters or
 * commands from the provider and checks both the returned objects and what they left behind in the
 * database, the process's open files or the static IfxConnPool.QuoteIgnore.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using Microsoft.VisualStudio.Data;
using Mono.Data.Sqlite;
using IBM.Data.Informix;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2.Informix2;
using IBM.Data.Tools.Provider.Informix;
using IBM.Data.Tools.Utilities.Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Connecting through both providers, the provider's and the connection's tables, data
    /// adapters, derived parameters, the root node, registration and the model connection.
    /// </summary>
    public class ConnectionTests
    {
        /// <summary>
        /// The adapter tests rely on this column order: the row added in the update test is given
        /// as customer_num, fname, lname, company, city.
        /// </summary>
        private const string Select = "select customer_num, fname, lname, company, city from customer";

        /// <summary>
        /// The cast to VSProvider gives the conditional a common type, since the two branches are
        /// different provider classes.
        /// </summary>
        private static VSProvider NewProvider(bool is3002)
        {
            return is3002 ? (VSProvider)new IfxVSCommonProvider3002() : new IfxVSCommonProvider();
        }

        /// <summary>
        /// Runs sql through the connection's own command wrapper and returns the first column of
        /// the first row, so tests can read back what an adapter wrote.
        /// </summary>
        private static object Scalar(VSConnection conn, string sql)
        {
            return conn.CreateCommand(sql, CommandType.Text).DbCommandInst.ExecuteScalar();
        }

        /// <summary>
        /// The class chosen follows the server version, not the provider. A null version and 12.10
        /// give the 1170 connection and procedure classes; 10.00 and 11.50 give the base Ifx
        /// classes; each rule is checked under both providers.
        /// </summary>
        [Theory]
        [InlineData(false, null, typeof(VSConnectionIfx1170), typeof(ProcedureIfx1170))]
        [InlineData(true, "12.10.FC1", typeof(VSConnectionIfx1170), typeof(ProcedureIfx1170))]
        [InlineData(false, "10.00.FC4", typeof(VSConnectionIfx), typeof(ProcedureIfx))]
        [InlineData(true, "11.50.0000", typeof(VSConnectionIfx), typeof(ProcedureIfx))]
        public void Connect_PicksTheConnectionByServerVersionAndInitializesIt(bool is3002, string version, Type connectionType, Type procedureType)
        {
            VSConnection conn = Server.Connect(version, NewProvider(is3002));

            Assert.Equal(connectionType, conn.GetType());
            Assert.IsType<IfxConnection>(conn.DbConnectionInst);
            Assert.Equal("informix", conn.DefaultUserID);
            // Every object provider in the list must have been created while the connection was
            // initialized; Assert.All names the first one that is null.
            Assert.All(new object[]
            {
                conn.TablesFolderProvider, conn.ViewsFolderProvider, conn.FuncFolderProvider, conn.IndexObjectProvider,
                conn.PrimaryKeysObjectProvider, conn.UniqueKeysObjectProvider, conn.ForeignKeysObjectProvider,
                conn.ConstraintsObjectProvider, conn.TriggerObjectProvider, conn.SchemaObjectProvider, conn.TablespaceObjectProvider,
                conn.PrivilegeUserObjectProvider, conn.PrivilegeGroupObjectProvider, conn.PrivilegeTableObjectProvider,
                conn.PrivilegeViewObjectProvider, conn.PrivilegeRoutineObjectProvider
            }, Assert.NotNull);
            Assert.Equal(procedureType, conn.ProcFolderProvider.GetType());
            Assert.IsType<VSDataTypeIfx>(conn.VsDataTypeInst);
            Assert.NotNull(conn.MSWebServiceProvider);
            Assert.IsType<DataConnIfx>(conn.DataConn);
            // Initialization must also have filled the feature and data type tables, so tables are
            // fully supported and SERIAL is a known type.
            Assert.Equal(SupportEnum.FULLSUPPORT, conn.ListOfFeatures[ProviderFeature.Table]);
            Assert.True(conn.ListOfDataTypeFeatures.ContainsKey("SERIAL"));
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(false, true)]
        [InlineData(true, false)]
        [InlineData(true, true)]
        public void CreateConnection_ClosesOnlyAConnectionItOpened(bool is3002, bool openFirst)
        {
            // A fresh server each run, so the result does not depend on what other tests did to
            // theirs.
            IfxConnection db = new IfxConnection(Server.ConnectionString(Server.Create()));
            if (openFirst)
                db.Open();

            // All four flag combinations must leave the state as it was: a connection handed in
            // open stays open, and one handed in closed comes back closed.
            NewProvider(is3002).CreateConnection(db);

            Assert.Equal(openFirst ? ConnectionState.Open : ConnectionState.Closed, db.State);
            // Closes in both cases so that no handle on the server file outlives the test.
            db.Close();
        }

        /// <summary>
        /// A null connection and a connection of another ADO.NET type give ArgumentException. A
        /// database that does not exist, or a server that reports itself as DB2/LINUX, gives
        /// CreateConnectionException. Each case runs under both providers.
        /// </summary>
        [Theory]
        [InlineData(false, "null", typeof(ArgumentException))]
        [InlineData(false, "sqlite", typeof(ArgumentException))]
        [InlineData(false, "missing", typeof(CreateConnectionException))]
        [InlineData(false, "DB2/LINUX", typeof(CreateConnectionException))]
        [InlineData(true, "null", typeof(ArgumentException))]
        [InlineData(true, "sqlite", typeof(ArgumentException))]
        [InlineData(true, "missing", typeof(CreateConnectionException))]
        [InlineData(true, "DB2/LINUX", typeof(CreateConnectionException))]
        public void CreateConnection_FailsAndTheFilterOverloadGivesNull(bool is3002, string kind, Type exception)
        {
            DbConnection db;
            if (kind == "null")
                db = null;
            else if (kind == "sqlite")
                db = new SqliteConnection("Data Source=" + Server.Create());
            else if (kind == "missing")
                db = new IfxConnection(Server.ConnectionString(Server.Create() + ".missing"));
            else
            {
                // For the server-type case, the stub's SQLite file is edited directly so that the
                // server reports kind as its type.
                string path = Server.Create();
                // The using blocks close the SQLite connection before the Informix connection
                // below opens the same file.
                using (SqliteConnection conn = new SqliteConnection("Data Source=" + path))
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    conn.Open();
                    cmd.CommandText = "update stub_server set server_type = @t";
                    cmd.Parameters.AddWithValue("@t", kind);
                    cmd.ExecuteNonQuery();
                }
                db = new IfxConnection(Server.ConnectionString(path));
            }
            VSProvider provider = NewProvider(is3002);

            // The plain overload throws for each of these inputs.
            Assert.Throws(exception, () => provider.CreateConnection(db));
            // The overload that takes a FilterInfo gets the same bad input but returns null
            // instead of throwing.
            Assert.Null(provider.CreateConnection(db, new FilterInfo()));
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(false, false)]
        [InlineData(true, true)]
        [InlineData(true, false)]
        public void TestConn_ReportsSuccessOrTheError(bool is3002, bool exists)
        {
            // The ".missing" suffix names a file that Create did not make, which gives the
            // not-found case.
            string path = Server.Create() + (exists ? "" : ".missing");
            string error;

            // TestConn reports the result as a bool and returns any error text through the out
            // parameter.
            bool ok = NewProvider(is3002).TestConn(Server.ConnectionString(path), out error);

            Assert.Equal(exists, ok);
            // The tested connection is let go: no file handle of this process is left on the server file.
            ProcessStartInfo fds = new ProcessStartInfo("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd");
            fds.UseShellExecute = false;
            fds.RedirectStandardOutput = true;
            Assert.DoesNotContain(path, Process.Start(fds).StandardOutput.ReadToEnd());
            // Success leaves error null; a missing database gives a message that contains
            // "Database not found".
            if (exists)
                Assert.Null(error);
            else
                Assert.Contains("Database not found", error);
        }

        /// <summary>
        /// Each case checks one feature entry under one provider.
        /// </summary>
        [Theory]
        [InlineData(false, ProviderFeature.ConnectionLogText, SupportEnum.Supported)]
        [InlineData(true, ProviderFeature.SchemaFilter, SupportEnum.Can_Be_Supported)]
        public void ProviderTables_ListEveryIfxTypeWithItsDbTypeAndByte(bool is3002, ProviderFeature feature, SupportEnum support)
        {
            VSProvider provider = NewProvider(is3002);
            // Signing up twice must not throw or change the results, so the feature lists can take
            // a repeated registration.
            provider.SignUpFeatureList();
            provider.SignUpFeatureList();

            Assert.Equal("Informix", provider.GetValidateKey());
            Assert.Equal(support, provider.ListOfFeatures[feature]);
            // Every member name of IfxType must be a data type key, and its registered DbType must
            // match what ConvertToDbType gives for the same name.
            foreach (string name in Enum.GetNames(typeof(IfxType)))
            {
                Assert.True(provider.ListOfDataTypeFeatures.ContainsKey(name), name);
                Assert.Equal(provider.ConvertToDbType(name), provider.ListOfDataTypeInfoInst[name].DbType);
            }
            // BYTE maps to DbType.Binary in the DbType table and to System.Byte[] in the framework
            // table.
            Assert.Equal(DbType.Binary, provider.ListOfDatabaseTypeToDbTypeInst["BYTE"]);
            Assert.Equal("System.Byte[]", provider.ListOfDatabaseTypeToFWTypeInst["BYTE"]);

            // QuoteIgnore is static and shared by every provider. Setting it to 1 and then back to
            // 0 leaves it cleared for the other tests.
            provider.SetQuoteIgnore();
            Assert.Equal(1, IfxConnPool.QuoteIgnore);
            provider.SetQuoteInclude();
            Assert.Equal(0, IfxConnPool.QuoteIgnore);
        }

        [Theory]
        [InlineData(false, "Char", DbType.StringFixedLength)]
        [InlineData(true, "Integer", DbType.Int32)]
        public void ConvertToDbType_MapsTheIfxType(bool is3002, string name, DbType expected)
        {
            // The names are IfxType member names as spelled in the enum, for example "Char" gives
            // StringFixedLength.
            Assert.Equal(expected, NewProvider(is3002).ConvertToDbType(name));
        }

        [Theory]
        [InlineData(false, "Byte", typeof(VSDataTypeException))]
        [InlineData(false, "", typeof(ArgumentException))]
        [InlineData(true, "BYTE", typeof(VSDataTypeException))]
        [InlineData(true, null, typeof(ArgumentException))]
        public void ConvertToDbType_RejectsUnknownAndEmptyNames(bool is3002, string name, Type exception)
        {
            // The cases expect VSDataTypeException for "Byte" and "BYTE", and ArgumentException
            // for an empty or null name.
            Assert.Throws(exception, () => NewProvider(is3002).ConvertToDbType(name));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CreateDASetAllCommands_UpdateWritesInsertUpdateAndDelete(bool is3002)
        {
            VSProvider provider = NewProvider(is3002);
            VSConnection conn = Server.Connect(null, provider);

            // The adapter's commands are generated from Select, a single-table query on customer.
            VSDataAdapter adapter = provider.CreateDASetAllCommands(conn.CreateCommand(Select, CommandType.Text));
            DbDataAdapter da = adapter.DbDataAdapterInst;
            Assert.StartsWith("INSERT INTO customer", da.InsertCommand.CommandText);
            Assert.StartsWith("UPDATE customer SET", da.UpdateCommand.CommandText);
            Assert.StartsWith("DELETE FROM customer WHERE", da.DeleteCommand.CommandText);
            // The DELETE uses "?" positional placeholders rather than named parameters.
            Assert.Contains("?", da.DeleteCommand.CommandText);

            DataTable table = new DataTable();
            da.Fill(table);
            // Queues one insert (customer 104), one update (the first row's city) and one delete
            // (the third row), so Update must report 3 affected rows. The checks below assume the
            // seeded rows are customers 101, 102 and 103, in that order.
            table.Rows.Add(104, "Anthony", "Higgins", "Play Ball!", "Redwood City");
            table.Rows[0]["city"] = "Oakland";
            table.Rows[2].Delete();
            Assert.Equal(3, da.Update(table));

            Assert.Equal("Redwood City", Scalar(conn, "select city from customer where customer_num = 104"));
            Assert.Equal("Oakland", Scalar(conn, "select city from customer where customer_num = 101"));
            // Convert.ToInt64 accepts whatever numeric type the provider returns for count(*); 0
            // proves that customer 103 was deleted.
            Assert.Equal(0L, Convert.ToInt64(Scalar(conn, "select count(*) from customer where customer_num = 103")));
        }

        [Theory]
        [InlineData(false, "all", true, true, true)]
        [InlineData(false, "insert", true, false, false)]
        [InlineData(false, "update", false, true, false)]
        [InlineData(false, "delete", false, false, true)]
        [InlineData(true, "all", true, true, true)]
        [InlineData(true, "insert", true, false, false)]
        [InlineData(true, "update", false, true, false)]
        [InlineData(true, "delete", false, false, true)]
        public void CreateDASet_SetsItsCommandsAndRejectsNull(bool is3002, string which, bool insert, bool update, bool delete)
        {
            VSProvider provider = NewProvider(is3002);
            VSConnection conn = Server.Connect(null, provider);
            // Maps which to one of the four factory methods. The cast on one branch gives the
            // nested conditional a delegate type, since method groups have none.
            Func<VSCommand, VSDataAdapter> create =
                which == "all" ? provider.CreateDASetAllCommands
                : which == "insert" ? provider.CreateDASetInsertCommand
                : which == "update" ? (Func<VSCommand, VSDataAdapter>)provider.CreateDASetUpdateCommand
                : provider.CreateDASetDeleteCommand;

            DbDataAdapter da = create(conn.CreateCommand(Select, CommandType.Text)).DbDataAdapterInst;

            // Each factory sets only its own command, and "all" sets all three.
            Assert.Equal(insert, da.InsertCommand != null);
            Assert.Equal(update, da.UpdateCommand != null);
            Assert.Equal(delete, da.DeleteCommand != null);
            // A null command is rejected with ArgumentException by every factory.
            Assert.Throws<ArgumentException>(() => create(null));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DeriveParameters_FillsTheRoutinesParametersAndRejectsNull(bool is3002)
        {
            VSProvider provider = NewProvider(is3002);
            VSConnection conn = Server.Connect(null, provider);
            // add_customer is a stored procedure in the seeded database;
            // CommandType.StoredProcedure makes DeriveParameters look up its signature.
            VSCommand command = conn.CreateCommand("add_customer", CommandType.StoredProcedure);

            // The command is passed by ref, and the derived parameters are read back from its
            // DbCommandInst.
            provider.DeriveParameters(ref command);

            DbParameterCollection parameters = command.DbCommandInst.Parameters;
            // add_customer has four parameters: the first is p_fname and the last is an Integer
            // output.
            Assert.Equal(4, parameters.Count);
            Assert.Equal("p_fname", parameters[0].ParameterName);
            Assert.Equal(ParameterDirection.Output, parameters[3].Direction);
            Assert.Equal(IfxType.Integer, ((IfxParameter)parameters[3]).IfxType);

            VSCommand none = null;
            Assert.Throws<ArgumentException>(() => provider.DeriveParameters(ref none));
            // A VSCommand that wraps no DbCommand is rejected in the same way as a null VSCommand.
            VSCommand empty = new VSCommand(null);
            Assert.Throws<ArgumentException>(() => provider.DeriveParameters(ref empty));
        }

        [Fact]
        public void GetDataReaderDbObject_GivesOneRootRow()
        {
            VSConnection conn = Server.Connect("10.00.FC4");

            // The reader gives exactly one row, with the user, database, server type and server
            // version of the connection.
            using (DataReader reader = conn.GetDataReaderDbObject())
            {
                Assert.True(reader.Read());
                Assert.Equal("informix", reader.GetItem("User"));
                Assert.Equal(conn.DbConnectionInst.Database, reader.GetItem("Database"));
                Assert.Equal("IDS", reader.GetItem("ServerType"));
                Assert.Equal("10.00.FC4", reader.GetItem("ServerVersion"));
                Assert.False(reader.Read());
            }
            // A connection that was never initialized cannot give the root row and throws
            // VSConnectionException.
            Assert.Throws<VSConnectionException>(() => new VSConnectionIfx().GetDataReaderDbObject());
        }

        [Fact]
        public void AddConnection_GivesUniqueNamesAndHandsTheFilterToTheObjectProviders()
        {
            string path = Server.Create();
            // The features are signed up before any connections are created, as in the
            // provider-table test.
            VSProvider provider = new IfxVSCommonProvider();
            provider.SignUpFeatureList();
            VSConnection first = provider.CreateConnection(new IfxConnection(Server.ConnectionString(path)));
            VSConnection second = provider.CreateConnection(new IfxConnection(Server.ConnectionString(path)));
            FilterInfo filter = new FilterInfo();
            filter.NamePattern = "orders";

            // The returned name contains the server path. A second call on the same connection
            // returns the same name, while another connection to the same path gets a different
            // name.
            string name = first.AddConnection(filter);

            Assert.Contains(path, name);
            Assert.Equal(name, first.AddConnection(filter));
            Assert.NotEqual(name, second.AddConnection(new FilterInfo()));
            // The filter's NamePattern must reach the index provider's query as a LIKE condition.
            VSCommand indexes = first.IndexObjectProvider.GetDbObject();
            Assert.Contains("LIKE 'orders'", indexes.DbCommandInst.CommandText);
            // A null filter is rejected.
            Assert.Throws<ArgumentException>(() => first.AddConnection(null));
        }

        [Theory]
        [InlineData(null, SupportEnum.NotSupported)]
        [InlineData("10.00.FC4", SupportEnum.Supported)]
        public void ConnectionTables_EditTheBaseLists(string version, SupportEnum typeMethods)
        {
            // A null version gives the 1170 connection class and 10.00.FC4 gives the base class,
            // as the connect test shows; only SupportsTypeMethods differs between them.
            VSConnection conn = Server.Connect(version);

            Assert.Equal(typeMethods, conn.ListOfFeatures[ProviderFeature.SupportsTypeMethods]);
            Assert.Equal(SupportEnum.FULLSUPPORT, conn.ListOfFeatures[ProviderFeature.View]);
            Assert.Equal(SupportEnum.INFORMATIONAL, conn.ListOfFeatures[ProviderFeature.Functions]);
            // These types appear in the base lists but must be removed for an Informix connection,
            // while the kept ones are fully supported.
            foreach (string removed in new string[] { "DBCLOB", "LONG VARCHAR", "BIGINT", "DOUBLE", "TIMESTAMP" })
                Assert.False(conn.ListOfDataTypeFeatures.ContainsKey(removed), removed);
            foreach (string kept in new string[] { "CHARACTER", "VARCHAR", "INTEGER", "DECIMAL", "SERIAL", "MONEY", "BYTE", "TEXT" })
                Assert.Equal(SupportEnum.FULLSUPPORT, conn.ListOfDataTypeFeatures[kept]);
            Assert.Contains("SERIAL", conn.DataTypesWithPredefinedSize);
            Assert.Contains("BYTE", conn.DataTypesThatCannotBeSetAsPKey);
            Assert.Equal(FormatFlags.NameAsIs, conn.GetFormatFlags());
            // Names keep their case as written (NameAsIs), and the keyword list used is number 2.
            Assert.Equal(2, conn.GetKeywordListID());
        }

        [Theory]
        [InlineData("MONEY", DbType.Currency, "System.Decimal")]
        [InlineData("SERIAL", DbType.Int32, "System.Int32")]
        [InlineData("DATETIME", DbType.String, "System.String")]
        [InlineData("SMALLFLOAT", DbType.Single, "System.Single")]
        [InlineData("INT8", DbType.Int64, "System.Int64")]
        [InlineData("INTERVAL", DbType.String, "System.TimeSpan")]
        public void GetProviderDBTypeAndGetFrameworkType_MapServerTypeNames(string name, DbType dbType, string fwType)
        {
            VSConnection conn = Server.Connect();

            // The first argument is the value returned for an unknown name, as the next test
            // shows. INTERVAL maps to DbType.String but to the framework type System.TimeSpan.
            Assert.Equal(dbType, conn.GetProviderDBType(null, name));
            Assert.Equal(fwType, conn.GetFrameworkType(null, name).ToString());
        }

        [Fact]
        public void GetProviderDBTypeAndGetFrameworkType_UnknownName()
        {
            VSConnection conn = Server.Connect();

            // An unknown name returns the fallback it was given.
            Assert.Equal("kept", conn.GetProviderDBType("kept", "NOSUCHTYPE"));
            // Assert.Throws<Exception> passes only if the exception is exactly System.Exception,
            // not a subclass of it.
            Assert.Throws<Exception>(() => conn.GetFrameworkType(null, "NOSUCHTYPE"));
        }

        [Theory]
        [InlineData("Char", 10, "CHARACTER(10)")]
        [InlineData("Integer", 4, "INTEGER")]
        [InlineData("VarChar", 0, "VARCHAR")]
        [InlineData("Date", 4, "DATE")]
        [InlineData(null, 10, "VARCHAR(254)")]
        public void GetCastAsStringForType_NamesTheParametersType(string ifxType, int size, string expected)
        {
            VSConnection conn = Server.Connect();
            // With no Informix type, the parameter wraps a SqliteParameter instead of an
            // IfxParameter. The result is VARCHAR(254) no matter what size is set.
            VSParameter parameter = ifxType == null
                ? new VSParameter(new SqliteParameter())
                : conn.CreateCommand("", CommandType.Text).CreateParameter();
            if (ifxType != null)
                ((IfxParameter)parameter.DbParameterInst).IfxType = (IfxType)Enum.Parse(typeof(IfxType), ifxType);
            // Only the character case uses the size, so Char with size 10 gives CHARACTER(10),
            // while INTEGER, DATE and VARCHAR with size 0 carry none.
            parameter.DbParameterInst.Size = size;

            Assert.Equal(expected, conn.GetCastAsStringForType(parameter));
        }

        [Fact]
        public void InitializeModelConnection_WritesTimeoutAndCurrentSchema()
        {
            VSConnection conn = Server.Connect();
            // DataConn is declared as a base type; the cast reaches the Informix-specific Timeout
            // and CurrentSchema.
            DataConnIfx dataConn = (DataConnIfx)conn.DataConn;
            dataConn.Timeout = 45;
            dataConn.CurrentSchema = "stores";
            af model = new af();

            // Timeout and CurrentSchema are copied from the DataConn, while the platform name,
            // version and user come from the stub server.
            dataConn.InitializeModelConnection(ref model);

            Assert.Equal(45, model.TIMEOUT);
            Assert.Equal("stores", model.CURRENTSCHEMA);
            Assert.Equal("ids_stub", model.DBPLATFORMNAME);
            Assert.Equal("11.70.0000", model.DBPLATFORMVERSION);
            Assert.Equal("informix", model.USERID);
            af none = null;
            // A null model is rejected rather than created.
            Assert.Throws<ArgumentException>(() => dataConn.InitializeModelConnection(ref none));
        }
    }
}
