// The host's part: what Visual Studio does with the Informix provider, and no more. It builds an
// IfxConnection on a stand-in server file, creates the provider, calls CreateConnection, runs the
// job named on the command line (a public static method of Jobs) and prints what came back.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;

using IBM.Data.Informix;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Informix;

namespace Example
{
    /// <summary>What the host holds while a job runs.</summary>
    public class Context
    {
        public string ServerFile;
        public IfxConnection DbConnection;
        public VSProvider Provider;
        public VSConnection Connection;
    }

    /// <summary>The jobs, one public static void Name(Context, string[]) each, in the Jobs*.cs files.</summary>
    public static partial class Jobs
    {
    }

    public static class Program
    {
        public static string ConnectionString(string serverFile)
        {
            return "Database=" + serverFile + ";Server=ids_stub;User ID=informix;Password=informix";
        }

        public static int Main(string[] args)
        {
            List<string> rest = new List<string>(args);
            string providerName = "IfxVSCommonProvider";
            int option = rest.IndexOf("--provider");
            if (option >= 0 && option + 1 < rest.Count)
            {
                providerName = rest[option + 1];
                rest.RemoveRange(option, 2);
            }
            if (rest.Count < 2)
            {
                Console.Error.WriteLine("usage: Example.exe <server.db> <job> [args...] [--provider IfxVSCommonProvider|IfxVSCommonProvider3002]");
                return 2;
            }
            MethodInfo job = typeof(Jobs).GetMethod(rest[1], BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (job == null)
            {
                Console.Error.WriteLine("unknown job " + rest[1] + "; jobs:");
                foreach (MethodInfo m in typeof(Jobs).GetMethods(BindingFlags.Public | BindingFlags.Static))
                    Console.Error.WriteLine("  " + m.Name);
                return 2;
            }

            Context ctx = new Context();
            ctx.ServerFile = rest[0];
            ctx.DbConnection = new IfxConnection(ConnectionString(ctx.ServerFile));
            ctx.Provider = providerName.EndsWith("3002") ? (VSProvider)new IfxVSCommonProvider3002() : new IfxVSCommonProvider();
            ctx.Provider.SignUpFeatureList();
            try
            {
                ctx.Connection = ctx.Provider.CreateConnection(ctx.DbConnection);
                // The host keeps the connection open while the user browses the server.
                ctx.DbConnection.Open();
                job.Invoke(null, new object[] { ctx, rest.GetRange(2, rest.Count - 2).ToArray() });
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
                return 1;
            }
            finally
            {
                ctx.DbConnection.Close();
            }
            return 0;
        }

        /// <summary>Runs a returned command on the open connection and prints its rows.</summary>
        public static void Print(VSCommand command)
        {
            DbCommand cmd = command.DbCommandInst;
            if (cmd.Connection == null)
                throw new InvalidOperationException("command has no connection");
            Console.WriteLine(cmd.CommandText.Trim());
            Console.WriteLine("--");
            // Rows are added one by one: DataTable.Load would take the key columns that the reader
            // reports as the table's key and merge rows.
            DataTable table = new DataTable();
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(reader.GetName(i), typeof(object));
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
            }
            Print(table);
        }

        /// <summary>Prints a table: a header line, then one line a row.</summary>
        public static void Print(DataTable table)
        {
            List<string> names = new List<string>();
            foreach (DataColumn c in table.Columns)
                names.Add(c.ColumnName);
            Console.WriteLine(string.Join(" | ", names.ToArray()));
            foreach (DataRow row in table.Rows)
            {
                List<string> cells = new List<string>();
                foreach (object o in row.ItemArray)
                    cells.Add(o == null || o is DBNull ? "NULL" : o.ToString().TrimEnd());
                Console.WriteLine(string.Join(" | ", cells.ToArray()));
            }
            Console.WriteLine("(" + table.Rows.Count + " rows)");
        }
    }
}
