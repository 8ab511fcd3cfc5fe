// Stands in for the Informix .NET provider's IfxConnection. There is no Informix server here: the
// "server" is a SQLite file (see stubs/server/seed.sql) reached through Mono.Data.Sqlite.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace IBM.Data.Informix
{
    /// <summary>
    /// A connection to a stand-in server file. Connection string: Database = path of the file,
    /// Server, User ID, Password; other keywords are ignored.
    /// </summary>
    public class IfxConnection : DbConnection
    {
        private string connectionString = "";
        private IfxConnectionStringBuilder settings = new IfxConnectionStringBuilder("");
        private SqliteConnection inner;
        private string serverType;
        private string serverVersion;

        static IfxConnection()
        {
            SqliteFunction.RegisterFunction(typeof(NvlFunction));
            SqliteFunction.RegisterFunction(typeof(RoutineTypesFunction));
        }

        public IfxConnection()
        {
        }

        public IfxConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value ?? "";
                settings = new IfxConnectionStringBuilder(connectionString);
            }
        }

        /// <summary>The Database value of the connection string: the path of the server file.</summary>
        public override string Database
        {
            get { return (string)settings["Database"]; }
        }

        /// <summary>The Server value of the connection string.</summary>
        public override string DataSource
        {
            get { return (string)settings["Server"]; }
        }

        /// <summary>The User ID value of the connection string.</summary>
        public string UserId
        {
            get { return (string)settings["User ID"]; }
        }

        /// <summary>The server type, read from the server at Open.</summary>
        public string ServerType
        {
            get
            {
                RequireOpen("ServerType");
                return serverType;
            }
        }

        /// <summary>The server version, read from the server at Open.</summary>
        public override string ServerVersion
        {
            get
            {
                RequireOpen("ServerVersion");
                return serverVersion;
            }
        }

        public override ConnectionState State
        {
            get { return inner == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>The SQLite connection that plays the server while this connection is open.</summary>
        internal SqliteConnection Inner
        {
            get
            {
                RequireOpen("a command");
                return inner;
            }
        }

        /// <summary>
        /// Opens the server file (never creates it), attaches it again as "informix" so that
        /// informix.systables resolves, and reads the server type and version from stub_server.
        /// </summary>
        public override void Open()
        {
            if (inner != null)
                throw new InvalidOperationException("The connection is already open.");
            string path = Database;
            if (path.Length == 0 || !File.Exists(path))
                throw new IfxException("ERROR [08004] Database not found: " + path);
            SqliteConnection conn = new SqliteConnection("Data Source=" + path);
            try
            {
                conn.Open();
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "attach database ? as informix";
                    cmd.Parameters.Add(new SqliteParameter { Value = path });
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select server_type, server_version from stub_server";
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        if (!reader.Read())
                            throw new IfxException("ERROR [08004] The server file has no stub_server row: " + path);
                        serverType = reader.GetString(0);
                        serverVersion = reader.GetString(1);
                    }
                }
            }
            catch (SqliteException e)
            {
                conn.Dispose();
                throw IfxCommand.Translate(e);
            }
            catch
            {
                conn.Dispose();
                throw;
            }
            inner = conn;
        }

        public override void Close()
        {
            if (inner == null)
                return;
            inner.Dispose();
            inner = null;
            serverType = serverVersion = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("ChangeDatabase");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return isolationLevel == IsolationLevel.Unspecified ? Inner.BeginTransaction() : Inner.BeginTransaction(isolationLevel);
        }

        /// <summary>
        /// Only DataSourceInformation, as far as a command builder reads it: parameters are ?
        /// markers, and a column name can serve as a parameter name.
        /// </summary>
        public override DataTable GetSchema(string collectionName)
        {
            if (!string.Equals(collectionName, DbMetaDataCollectionNames.DataSourceInformation, StringComparison.OrdinalIgnoreCase))
                return base.GetSchema(collectionName);
            DataTable table = new DataTable(DbMetaDataCollectionNames.DataSourceInformation);
            table.Columns.Add(DbMetaDataColumnNames.ParameterMarkerFormat, typeof(string));
            table.Columns.Add(DbMetaDataColumnNames.ParameterNameMaxLength, typeof(int));
            table.Columns.Add(DbMetaDataColumnNames.ParameterNamePattern, typeof(string));
            table.Rows.Add("?", 128, @"^[A-Za-z_][A-Za-z0-9_$]*$");
            return table;
        }

        protected override DbCommand CreateDbCommand()
        {
            IfxCommand command = new IfxCommand();
            command.Connection = this;
            return command;
        }

        private void RequireOpen(string what)
        {
            if (inner == null)
                throw new InvalidOperationException(what + " needs an open connection.");
        }

        /// <summary>Informix's nvl(a, b): a unless it is null, else b.</summary>
        [SqliteFunction(Name = "nvl", Arguments = 2, FuncType = FunctionType.Scalar)]
        internal sealed class NvlFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return (args[0] == null || args[0] is DBNull) ? args[1] : args[0];
            }
        }

        /// <summary>
        /// ifx_routine_types(routine text, 'param_types' | 'param_ids' | 'ret_types' | 'ret_ids'): what
        /// Informix's ifx_param_types(procid) and the like give; IfxCommand.Rewrite hands it the text.
        /// </summary>
        [SqliteFunction(Name = "ifx_routine_types", Arguments = 2, FuncType = FunctionType.Scalar)]
        internal sealed class RoutineTypesFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                string what = (string)args[1];
                return (object)IfxCommandBuilder.RoutineTypes(args[0] as string, what.StartsWith("ret"), what.EndsWith("ids")) ?? DBNull.Value;
            }
        }
    }
}
