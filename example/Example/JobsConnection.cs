// The connection jobs: what the host does with the provider and the connection it hands back
// (connect, test a connection string, the provider's and the connection's tables, data adapters,
// parameters of a routine, the root node, registration and the model connection).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Reflection;
using Microsoft.VisualStudio.Data;

using IBM.Data.Informix;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Informix;

namespace Example
{
    public static partial class Jobs
    {
        /// <summary>
        /// The connection the host got and what InitializeConnection built in it; then
        /// CreateConnection on a closed and on an open connection (state after), on the server
        /// files given as args (e.g. an older server), and its error cases.
        /// </summary>
        public static void Connect(Context ctx, string[] args)
        {
            // The host's connection is printed before any CreateConnection call below, so these
            // values reflect only what was built when the host got it.
            PrintConnection(ctx.Connection);

            // This connection is never opened, so the State printed after CreateConnection shows
            // whether the provider opens a closed connection it is handed.
            IfxConnection closed = new IfxConnection(Program.ConnectionString(ctx.ServerFile));
            ctx.Provider.CreateConnection(closed);
            Console.WriteLine("closed connection after CreateConnection: " + closed.State);
            // The using block disposes this connection at the end, so it does not stay open past
            // the State check.
            using (IfxConnection open = new IfxConnection(Program.ConnectionString(ctx.ServerFile)))
            {
                open.Open();
                ctx.Provider.CreateConnection(open);
                Console.WriteLine("open connection after CreateConnection: " + open.State);
            }

            // Each arg is a server file that Program.ConnectionString turns into a connection
            // string. The printed class name shows which VSConnection type the provider picked
            // next to the server version the opened connection reports.
            foreach (string file in args)
            {
                IfxConnection other = new IfxConnection(Program.ConnectionString(file));
                VSConnection connection = ctx.Provider.CreateConnection(other);
                // Open happens only after CreateConnection, so the provider is handed a connection
                // the job itself has not opened yet.
                other.Open();
                Console.WriteLine(file + ": server " + other.ServerVersion + " -> " + connection.GetType().Name);
                // This connection is not in a using block, so it is closed here; each pass opens
                // and closes its own connection.
                other.Close();
            }

            // Appending ".missing" to the server file gives a name that the error cases below
            // expect not to exist.
            string missing = ctx.ServerFile + ".missing";
            // TryConnect catches every exception, so each of these three cases prints its error
            // and the job goes on to the next one.
            TryConnect(ctx.Provider, "null connection", null);
            TryConnect(ctx.Provider, "ODBC connection", new OdbcConnection());
            TryConnect(ctx.Provider, "missing database", new IfxConnection(Program.ConnectionString(missing)));
            // This overload with a FilterInfo is called outside TryConnect, so an exception here
            // ends the job. The line after tells a null result apart from a returned connection.
            VSConnection filtered = ctx.Provider.CreateConnection(new IfxConnection(Program.ConnectionString(missing)), new FilterInfo());
            Console.WriteLine("missing database with a filter: " + (filtered == null ? "null" : filtered.GetType().Name));
        }

        /// <summary>TestConn on the server file and on a missing one.</summary>
        public static void TestConn(Context ctx, string[] args)
        {
            // Two files are tested: the context's server file and the same name with ".missing"
            // added.
            foreach (string file in new string[] { ctx.ServerFile, ctx.ServerFile + ".missing" })
            {
                string error;
                // TestConn reports through its return value and an out string. The message is
                // printed only when that string is non-null.
                bool ok = ctx.Provider.TestConn(Program.ConnectionString(file), out error);
                Console.WriteLine(file + ": " + ok + (error == null ? "" : " (" + error + ")"));
            }
        }

        /// <summary>
        /// The provider's tables: validate key, features, data types with their DbType and size,
        /// the BYTE mapping, ConvertToDbType of the names given (default a few), quote setting.
        /// </summary>
        public static void ProviderTables(Context ctx, string[] args)
        {
            VSProvider provider = ctx.Provider;
            // GetValidateKey is printed with the provider's class name, so the output shows which
            // provider class supplied the key.
            Console.WriteLine(provider.GetType().Name + " validate key: " + provider.GetValidateKey());
            foreach (KeyValuePair<ProviderFeature, SupportEnum> feature in provider.ListOfFeatures)
                Console.WriteLine("feature " + feature.Key + ": " + feature.Value);
            Console.WriteLine("data type | support | DbType | size");
            foreach (KeyValuePair<string, SupportEnum> type in provider.ListOfDataTypeFeatures)
            {
                // The feature list's keys are used to index the info list, so each data type named
                // in the features must also be present in ListOfDataTypeInfoInst for this loop to
                // finish.
                VSDataTypeInfo info = provider.ListOfDataTypeInfoInst[type.Key];
                Console.WriteLine(type.Key + " | " + type.Value + " | " + info.DbType + " | " + info.Size);
            }
            // BYTE is looked up directly in both maps, one giving the DbType and the other the
            // framework type.
            Console.WriteLine("BYTE -> " + provider.ListOfDatabaseTypeToDbTypeInst["BYTE"] + ", " + provider.ListOfDatabaseTypeToFWTypeInst["BYTE"]);
            // Any args replace the default name list entirely. The defaults mix casings, such as
            // "Char" and "BYTE", so the output shows how ConvertToDbType treats case.
            foreach (string name in args.Length > 0 ? args : new string[] { "Char", "VarChar", "Integer", "Decimal", "Date", "Blob", "BYTE" })
            {
                // Only VSDataTypeException is caught per name; any other exception type ends the
                // job.
                try
                {
                    Console.WriteLine("ConvertToDbType(" + name + ") = " + provider.ConvertToDbType(name));
                }
                catch (VSDataTypeException e)
                {
                    Console.WriteLine("ConvertToDbType(" + name + "): " + e.GetType().Name + ": " + e.Message);
                }
            }
            // Both calls act on the static IfxConnPool.QuoteIgnore, read right after each one.
            // Because the include call comes last, the process keeps that setting after the job.
            provider.SetQuoteIgnore();
            Console.WriteLine("SetQuoteIgnore: IfxConnPool.QuoteIgnore = " + IfxConnPool.QuoteIgnore);
            provider.SetQuoteInclude();
            Console.WriteLine("SetQuoteInclude: IfxConnPool.QuoteIgnore = " + IfxConnPool.QuoteIgnore);
        }

        /// <summary>
        /// Data adapters on a select of the customer table: the commands each CreateDASet* sets,
        /// then with all three an insert and an update written by Update, and both undone again.
        /// </summary>
        public static void DataAdapter(Context ctx, string[] args)
        {
            // The column order of this select matters: Rows.Add below fills the new row's values
            // by position in this order.
            string select = "select customer_num, fname, lname, company, city from customer";
            VSProvider provider = ctx.Provider;
            // Each CreateDA* call gets a fresh command from the connection, so no two adapters
            // share one command object.
            PrintAdapter("CreateDataAdapter", provider.CreateDataAdapter(ctx.Connection.CreateCommand(select, CommandType.Text)));
            PrintAdapter("CreateDASetInsertCommand", provider.CreateDASetInsertCommand(ctx.Connection.CreateCommand(select, CommandType.Text)));
            PrintAdapter("CreateDASetUpdateCommand", provider.CreateDASetUpdateCommand(ctx.Connection.CreateCommand(select, CommandType.Text)));
            PrintAdapter("CreateDASetDeleteCommand", provider.CreateDASetDeleteCommand(ctx.Connection.CreateCommand(select, CommandType.Text)));

            // Only this adapter, with all three commands set, is used for Fill and both Updates.
            VSDataAdapter adapter = provider.CreateDASetAllCommands(ctx.Connection.CreateCommand(select, CommandType.Text));
            PrintAdapter("CreateDASetAllCommands", adapter);
            DbDataAdapter da = adapter.DbDataAdapterInst;
            DataTable table = new DataTable();
            da.Fill(table);
            // The new row's key is one more than the highest customer_num loaded. For example, a
            // highest value of 128 gives 129 for the insert.
            int number = 0;
            foreach (DataRow row in table.Rows)
                number = Math.Max(number, Convert.ToInt32(row["customer_num"]));
            number++;
            // The job needs at least one customer row; on an empty table this indexer throws
            // before anything is written.
            DataRow first = table.Rows[0];
            // The first row's city is kept so that it can be restored in the second Update. The
            // string cast throws if that column holds DBNull.
            string city = (string)first["city"];

            // The values are positional and follow the select's five columns: customer_num, fname,
            // lname, company and city.
            DataRow added = table.Rows.Add(number, "Anthony", "Higgins", "Play Ball!", "Redwood City");
            first["city"] = "Oakland";
            // A single Update writes both the added row and the modified row. It returns the
            // number of rows it wrote, and the rows are accepted, so the next changes start from
            // this state.
            Console.WriteLine("Update (insert " + number + ", city of " + first["customer_num"] + "): " + da.Update(table) + " rows");
            // A fresh command reads the table back from the server, so the printout shows what was
            // stored rather than the in-memory DataTable.
            Program.Print(ctx.Connection.CreateCommand(select, CommandType.Text));

            // After the first Update the added row is unchanged, so Delete marks it deleted and
            // the next Update issues a delete for it.
            added.Delete();
            // Restoring the saved city modifies the row again, so the second Update writes the old
            // value back.
            first["city"] = city;
            Console.WriteLine("Update (delete " + number + ", city back): " + da.Update(table) + " rows");
            Program.Print(ctx.Connection.CreateCommand(select, CommandType.Text));
        }

        /// <summary>DeriveParameters on the routine named (default add_customer).</summary>
        public static void DeriveParameters(Context ctx, string[] args)
        {
            string name = args.Length > 0 ? args[0] : "add_customer";
            VSCommand command = ctx.Connection.CreateCommand(name, CommandType.StoredProcedure);
            // The command is passed by ref, so the provider may hand back a different command
            // object; the parameters are read from whatever command comes back.
            ctx.Provider.DeriveParameters(ref command);
            Console.WriteLine(name + ": " + command.DbCommandInst.Parameters.Count + " parameters");
            Console.WriteLine("name | direction | IfxType | DbType");
            // The foreach casts each parameter to IfxParameter and throws if the provider filled
            // in a parameter of another class.
            foreach (IfxParameter p in command.DbCommandInst.Parameters)
                Console.WriteLine(p.ParameterName + " | " + p.Direction + " | " + p.IfxType + " | " + p.DbType);
        }

        /// <summary>The root node's properties: GetDataReaderDbObject.</summary>
        public static void RootNode(Context ctx, string[] args)
        {
            // The reader is disposed at the end of the using block. Every item of every row is
            // printed by its name and value.
            using (DataReader reader = ctx.Connection.GetDataReaderDbObject())
            {
                while (reader.Read())
                {
                    for (int i = 0; i < reader.ItemCount; i++)
                        Console.WriteLine(reader.GetItemName(i) + ": " + reader.GetItem(i));
                }
            }
        }

        /// <summary>
        /// AddConnection of the host's connection (twice), of a second connection to the same
        /// server, and with no filter.
        /// </summary>
        public static void AddConnection(Context ctx, string[] args)
        {
            FilterInfo filter = new FilterInfo();
            // The first arg sets the schema pattern, defaulting to informix; the same filter is
            // used for both calls below.
            filter.SchemaPattern = args.Length > 0 ? args[0] : "informix";
            // Registering the same connection twice with the same filter shows what a repeated
            // registration returns.
            Console.WriteLine("host's connection: " + ctx.Connection.AddConnection(filter));
            Console.WriteLine("host's connection again: " + ctx.Connection.AddConnection(filter));
            // The second connection comes from a new, unopened IfxConnection to the same server
            // file and is registered with an empty filter.
            VSConnection second = ctx.Provider.CreateConnection(new IfxConnection(Program.ConnectionString(ctx.ServerFile)));
            Console.WriteLine("second connection: " + second.AddConnection(new FilterInfo()));
            try
            {
                // A null filter is expected to throw. Catching ArgumentException also covers
                // ArgumentNullException, which derives from it.
                ctx.Connection.AddConnection(null);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("no filter: " + e.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// The connection's tables: features, data types, types with a predefined size and types
        /// no primary key may have; the DbType and .NET type of the names given (default a few),
        /// cast types of a few parameters, format flags and keyword list.
        /// </summary>
        public static void ConnectionTables(Context ctx, string[] args)
        {
            VSConnection connection = ctx.Connection;
            Console.WriteLine(connection.GetType().Name);
            // These are the connection's own feature and data type lists, separate from the
            // provider's lists printed by ProviderTables.
            foreach (KeyValuePair<ProviderFeature, SupportEnum> feature in connection.ListOfFeatures)
                Console.WriteLine("feature " + feature.Key + ": " + feature.Value);
            List<string> types = new List<string>();
            foreach (KeyValuePair<string, SupportEnum> type in connection.ListOfDataTypeFeatures)
                types.Add(type.Key + "=" + type.Value);
            Console.WriteLine("data types: " + string.Join(", ", types.ToArray()));
            Console.WriteLine("predefined size: " + string.Join(", ", connection.DataTypesWithPredefinedSize.ToArray()));
            Console.WriteLine("not in a primary key: " + string.Join(", ", connection.DataTypesThatCannotBeSetAsPKey.ToArray()));

            // Any args replace the default names; NOSUCHTYPE checks how both lookups handle an
            // unknown name.
            foreach (string name in args.Length > 0 ? args : new string[] { "SERIAL", "MONEY", "DATETIME", "SMALLFLOAT", "INTERVAL", "DISTINCT", "NOSUCHTYPE" })
            {
                // GetProviderDBType is called outside the try, so an exception here ends the job,
                // while GetFrameworkType errors are printed per name.
                object dbType = connection.GetProviderDBType("(unchanged)", name);
                string fwType;
                try
                {
                    // A null first argument is passed, so only the type name drives the lookup. A
                    // null result prints as "null".
                    object type = connection.GetFrameworkType(null, name);
                    fwType = type == null ? "null" : type.ToString();
                }
                catch (Exception e)
                {
                    fwType = e.GetType().Name + ": " + e.Message;
                }
                Console.WriteLine(name + ": DbType " + dbType + ", framework type " + fwType);
            }

            // The three casts cover a fixed-length type with a size, a numeric type, and a
            // variable-length type with size 0.
            PrintCast(connection, IfxType.Char, 10);
            PrintCast(connection, IfxType.Integer, 4);
            PrintCast(connection, IfxType.VarChar, 0);
            Console.WriteLine("GetFormatFlags: " + connection.GetFormatFlags());
            Console.WriteLine("GetKeywordListID: " + connection.GetKeywordListID());
        }

        /// <summary>
        /// DataConnIfx.InitializeModelConnection with a timeout (first arg, default 30) and a
        /// current schema (second arg, default informix).
        /// </summary>
        public static void ModelConnection(Context ctx, string[] args)
        {
            // The cast throws InvalidCastException if the connection's DataConn is not a
            // DataConnIfx.
            DataConnIfx dataConn = (DataConnIfx)ctx.Connection.DataConn;
            // int.Parse throws FormatException if the first arg is not a whole number.
            dataConn.Timeout = args.Length > 0 ? int.Parse(args[0]) : 30;
            dataConn.CurrentSchema = args.Length > 1 ? args[1] : "informix";
            // The model object is passed by ref to InitializeModelConnection. Its public fields
            // are then read by reflection, so the printout shows whatever the call filled in.
            af model = new af();
            dataConn.InitializeModelConnection(ref model);
            foreach (FieldInfo field in typeof(af).GetFields())
                Console.WriteLine(field.Name + ": " + field.GetValue(model));
        }

        private static void PrintConnection(VSConnection connection)
        {
            Console.WriteLine("connection: " + connection.GetType().Name + " on " + connection.DbConnectionInst.GetType().Name
                + " (" + connection.DbConnectionInst.Database + ")");
            Console.WriteLine("DefaultUserID: " + connection.DefaultUserID);
            Console.WriteLine("DataConn: " + Name(connection.DataConn));
            Console.WriteLine("VsDataTypeInst: " + Name(connection.VsDataTypeInst));
            Console.WriteLine("MSWebServiceProvider: " + Name(connection.MSWebServiceProvider));
            // The array alternates a label with the provider it names. The loop below steps by two
            // and reads i + 1, so entries must stay in pairs.
            object[] providers =
            {
                "tablesFolderProvider", connection.TablesFolderProvider, "viewsFolderProvider", connection.ViewsFolderProvider,
                "funcFolderProvider", connection.FuncFolderProvider, "procFolderProvider", connection.ProcFolderProvider,
                "indexObjectProvider", connection.IndexObjectProvider, "primaryKeysObjectProvider", connection.PrimaryKeysObjectProvider,
                "uniqueKeysObjectProvider", connection.UniqueKeysObjectProvider, "foreignKeysObjectProvider", connection.ForeignKeysObjectProvider,
                "constraintsObjectProvider", connection.ConstraintsObjectProvider, "triggerObjectProvider", connection.TriggerObjectProvider,
                "schemaObjectProvider", connection.SchemaObjectProvider, "tablespaceObjectProvider", connection.TablespaceObjectProvider,
                "privilegeUserObjectProvider", connection.PrivilegeUserObjectProvider, "privilegeGroupObjectProvider", connection.PrivilegeGroupObjectProvider,
                "privilegeTableObjectProvider", connection.PrivilegeTableObjectProvider, "privilegeViewObjectProvider", connection.PrivilegeViewObjectProvider,
                "privilegeRoutineObjectProvider", connection.PrivilegeRoutineObjectProvider
            };
            for (int i = 0; i < providers.Length; i += 2)
                Console.WriteLine(providers[i] + ": " + Name(providers[i + 1]));
            // The two counts come from the same lists that ConnectionTables prints in full.
            Console.WriteLine("features signed up: " + connection.ListOfFeatures.Count + ", data types: " + connection.ListOfDataTypeFeatures.Count);
        }

        private static string Name(object o)
        {
            // A null member prints as "null" instead of throwing, so a provider left unset shows
            // up in the listing.
            return o == null ? "null" : o.GetType().Name;
        }

        private static void TryConnect(VSProvider provider, string what, DbConnection connection)
        {
            try
            {
                // Any exception from CreateConnection is caught below; one level of inner
                // exception message is appended to the error line.
                provider.CreateConnection(connection);
                Console.WriteLine(what + ": connected");
            }
            catch (Exception e)
            {
                Console.WriteLine(what + ": " + e.GetType().Name + ": " + e.Message
                    + (e.InnerException == null ? "" : " <- " + e.InnerException.Message));
            }
        }

        private static void PrintAdapter(string method, VSDataAdapter adapter)
        {
            DbDataAdapter da = adapter.DbDataAdapterInst;
            Console.WriteLine(method + ": " + da.GetType().Name);
            // SelectCommand is read without a null check, while the other three commands print
            // "null" when the CreateDA* method left them unset.
            Console.WriteLine("  select: " + da.SelectCommand.CommandText);
            Console.WriteLine("  insert: " + (da.InsertCommand == null ? "null" : da.InsertCommand.CommandText));
            Console.WriteLine("  update: " + (da.UpdateCommand == null ? "null" : da.UpdateCommand.CommandText));
            Console.WriteLine("  delete: " + (da.DeleteCommand == null ? "null" : da.DeleteCommand.CommandText));
        }

        private static void PrintCast(VSConnection connection, IfxType type, int size)
        {
            // The empty command only serves to create a parameter the connection recognizes.
            VSCommand command = connection.CreateCommand("", CommandType.Text);
            VSParameter parameter = command.CreateParameter();
            ((IfxParameter)parameter.DbParameterInst).IfxType = type;
            parameter.DbParameterInst.Size = size;
            Console.WriteLine("GetCastAsStringForType(" + type + ", size " + size + "): " + connection.GetCastAsStringForType(parameter));
        }
    }
}
