// Jobs for the object providers: script templates, identifiers, indexes, procedures and
// functions, and the debugger commands.
using System;
using System.Data;
using System.Data.Common;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.Informix;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Informix;

namespace Example
{
    public static partial class Jobs
    {
        /// <summary>Runs an action and prints the error it ends with, if any.</summary>
        private static void Try(string what, Action action)
        {
            // The header prints before the action runs, so an error line always appears under the
            // call that caused it.
            Console.WriteLine("== " + what);
            try
            {
                action();
            }
            catch (Exception e)
            {
                // Only the first line of the message is printed, because the text is split on
                // '\n'.
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
            }
        }

        /// <summary>Script templates: SupportsScriptType and GenerateScript for each script type.</summary>
        public static void Scripts(Context ctx, string[] args)
        {
            string[] types = { "NEWTABLE", "NEWPROCEDURE", "NEWVIEW", "NEWINDEX", "NEWUDF", "NEWSCRIPT", "NEWQUERY", "NEWTRIGGER", "NEWDIAGRAM" };
            foreach (string type in types)
            {
                // The template is fetched before SupportsScriptType is checked, so a type that
                // reports no support still shows what GenerateScript returns; a null script prints
                // as "(no template)".
                string script = ctx.Connection.GenerateScript(type);
                Console.WriteLine("== " + type + " supported=" + ctx.Connection.SupportsScriptType(type));
                Console.WriteLine(script == null ? "(no template)" : script.TrimEnd());
            }
        }

        /// <summary>Identifiers: the connection's converter, from parts to text and back.</summary>
        public static void Identifiers(Context ctx, string[] args)
        {
            // A new DataConnection is passed to get the converter. The cast throws if the
            // connection returns a converter of another class.
            AdoDotNetObjectIdentifierConverter converter = ctx.Connection.GetObjectIdentifierConvertor(new DataConnection());
            IfxObjectIdentifierConverter ifx = (IfxObjectIdentifierConverter)converter;
            Console.WriteLine("converter: " + converter.GetType().Name);
            // The name cases are a plain name, a name with a space under WithQuotes and under
            // None, and procedures with three parts, two parts and the display format.
            Show(ifx, "Table", new object[] { "informix", "customer" }, DataObjectIdentifierFormat.WithQuotes);
            Show(ifx, "Table", new object[] { "informix", "Order Lines" }, DataObjectIdentifierFormat.WithQuotes);
            Show(ifx, "Table", new object[] { "informix", "Order Lines" }, DataObjectIdentifierFormat.None);
            Show(ifx, "Procedure", new object[] { "informix", "add_customer", "add_customer" }, DataObjectIdentifierFormat.WithQuotes);
            Show(ifx, "Procedure", new object[] { "add_customer", "add_customer" }, DataObjectIdentifierFormat.WithQuotes);
            Show(ifx, "Procedure", new object[] { "informix", "add_customer", "add_customer" }, DataObjectIdentifierFormat.ForDisplay);
            // Parsing back covers a quoted mixed-case name and an upper-case owner, so the output
            // shows how case and quotes come through.
            foreach (string text in new string[] { "informix.\"Order Lines\"", "INFORMIX.Customer" })
            {
                object[] parts = converter.ConvertToArray("Table", text);
                // Each part is cast to string, so a non-string part would throw here.
                Console.WriteLine("Table " + text + " -> [" + string.Join("] [", Array.ConvertAll(parts, p => (string)p)) + "]");
            }
        }

        private static void Show(IfxObjectIdentifierConverter converter, string type, object[] parts, DataObjectIdentifierFormat format)
        {
            Console.WriteLine(type + " (" + string.Join(", ", Array.ConvertAll(parts, p => (string)p)) + ") " + format + " -> "
                + converter.ConvertToString(type, parts, format));
        }

        /// <summary>Indexes: every index, the indexes of one table by owner, and their columns.</summary>
        public static void Indexes(Context ctx, string[] args)
        {
            VSIndex indexes = ctx.Connection.IndexObjectProvider;
            Console.WriteLine("provider: " + indexes.GetType().Name);
            // Each call runs inside Try, so an error in one listing does not stop the ones after
            // it.
            Try("GetDbObject()", () => Program.Print(indexes.GetDbObject()));
            Try("GetDbObject(informix, customer)", () => Program.Print(indexes.GetDbObject("informix", "customer")));
            Try("GetDbObjectDetails(informix, orders)", () => Program.Print(indexes.GetDbObjectDetails("informix", "orders")));
            // The table name is empty and the result is not printed, so this case only shows
            // whether the call throws.
            Try("GetDbObjectDetails(informix, \"\")", () => indexes.GetDbObjectDetails("informix", ""));
            // The host's connection is registered under a name filter before the second full
            // listing, so that listing can be compared with the first one.
            Try("GetDbObject() with the connection registered under the filter name LIKE 'cust%'", () =>
            {
                FilterInfo filter = new FilterInfo();
                filter.NamePattern = "cust%";
                ctx.Connection.AddConnection(filter);
                Program.Print(indexes.GetDbObject());
            });
        }

        /// <summary>
        /// Procedures: the connection's procedure provider (ProcedureIfx1170 on an 11.70 server,
        /// ProcedureIfx before), one procedure, its parameters parsed from its text, its source,
        /// parameter kinds and the debug command's status.
        /// </summary>
        public static void Procedures(Context ctx, string[] args)
        {
            VSProc procs = ctx.Connection.ProcFolderProvider;
            Console.WriteLine("provider: " + procs.GetType().Name);
            Try("GetDbObject(informix, add_customer)", () => Program.Print(procs.GetDbObject("informix", "add_customer")));
            Try("GetDbObjectDetails(informix, add_customer)", () => Program.Print(procs.GetDbObjectDetails("informix", "add_customer")));
            Try("GetSourceSQL(informix, add_customer)", () => Program.Print(procs.GetSourceSQL("informix", "add_customer")));
            Try("GetDbObject()", () => Program.Print(procs.GetDbObject()));
            Try("IsLarge / IsXml", () =>
            {
                // Three large-object types and Integer are tested, with only IfxType set on each
                // new parameter.
                foreach (IfxType type in new IfxType[] { IfxType.Blob, IfxType.Clob, IfxType.LVarChar, IfxType.Integer })
                {
                    IfxParameter p = new IfxParameter();
                    p.IfxType = type;
                    Console.WriteLine(type + ": large=" + procs.IsLarge(p) + " xml=" + procs.IsXml(p));
                }
                IfxParameter x = new IfxParameter();
                // Here DbType is set instead of IfxType, to see whether the two checks look at the
                // DbType too.
                x.DbType = DbType.Xml;
                Console.WriteLine("DbType.Xml: large=" + procs.IsLarge(x) + " xml=" + procs.IsXml(x));
            });
            Try("QueryStatusDebug(add_customer)", () =>
            {
                bool visible, enabled;
                // The routine name is passed twice around the owner, and the two out flags are
                // printed as the debug command's state.
                procs.QueryStatusDebug("add_customer", "informix", "add_customer", out visible, out enabled);
                Console.WriteLine("visible=" + visible + " enabled=" + enabled);
            });
            Try("LaunchDebugger(add_customer)", () => procs.LaunchDebugger("add_customer", "informix", "add_customer"));
        }

        /// <summary>
        /// Functions: the parameters and return columns of two functions parsed from their text,
        /// a table function's columns, the source, and the tables as the host gets them.
        /// </summary>
        public static void Functions(Context ctx, string[] args)
        {
            VSFunc funcs = ctx.Connection.FuncFolderProvider;
            Console.WriteLine("provider: " + funcs.GetType().Name);
            Try("GetDbObjectDetails(informix, order_total_sum)", () => Program.Print(funcs.GetDbObjectDetails("informix", "order_total_sum")));
            // The details table of customer_orders is passed through GetVSDataTableDetails, so the
            // printout is the table after that method has changed it.
            Try("GetDbObjectDetails(informix, customer_orders), customized", () =>
                Program.Print(funcs.GetVSDataTableDetails(funcs.GetDbObjectDetails("informix", "customer_orders"))));
            Try("GetTableFunctionColumns(informix, customer_orders)", () => Program.Print(funcs.GetTableFunctionColumns("informix", "customer_orders")));
            Try("GetSourceSQL(informix, order_total_sum)", () => Program.Print(funcs.GetSourceSQL("informix", "order_total_sum")));
            Try("GetDbObject()", () => Program.Print(funcs.GetDbObject()));
            Try("GetDbObject(informix, order_total_sum)", () => Program.Print(funcs.GetDbObject("informix", "order_total_sum")));
        }

        /// <summary>Debugger: the nine commands of the connection's debugger command builder.</summary>
        public static void Debugger(Context ctx, string[] args)
        {
            DebuggerCommandBuilder builder = ctx.Connection.GetDebuggerCommandBuilder();
            // A null builder means the connection has no debugger commands, and the job returns
            // early.
            if (builder == null)
            {
                Console.WriteLine("the connection offers no debugger commands");
                return;
            }
            Console.WriteLine("builder: " + builder.GetType().Name);
            // The nine getters are held as method groups, so each one can be called twice in the
            // loop below.
            Func<VSCommand>[] getters =
            {
                builder.GetInitializeClientCommand, builder.GetRecvClientReportsCommand, builder.GetSendClientCommandsCommand,
                builder.GetSendClientRequestsCommand, builder.GetTerminateClientCommand, builder.GetEndSessionManagerCommand,
                builder.GetLookupSessionManagerCommand, builder.GetPingSessionManagerCommand, builder.GetRunSessionManagerCommand
            };
            foreach (Func<VSCommand> get in getters)
            {
                VSCommand cmd = get();
                DbCommand db = cmd.DbCommandInst;
                // A second call to the same getter is compared by reference; "cached=True" means
                // the builder returns the same VSCommand object again.
                Console.WriteLine(db.CommandText + " (" + db.CommandType + ", cached=" + ReferenceEquals(cmd, get()) + ")");
                foreach (DbParameter p in db.Parameters)
                    Console.WriteLine("    " + p.ParameterName + " " + p.Direction + " " + p.DbType + (p.Size > 0 ? "(" + p.Size + ")" : ""));
            }
        }
    }
}
