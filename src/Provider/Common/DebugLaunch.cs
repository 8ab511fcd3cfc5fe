// Stands in for the host's debugger launch: the debug engine is part of Visual Studio and can't
// be had, so only the add-in's side is done here: the Debug command is offered where the
// connection gives a DebuggerCommandBuilder, and a launch asks the server, through that builder,
// where its debug session manager listens, which is what the engine needs to attach.
using System;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>Debugger entry points of a procedure node.</summary>
    public static class DebugLaunch
    {
        /// <summary>Visible and enabled when the connection offers debugger commands.</summary>
        public static void QueryStatusDebug(VSConnection vsConnection, string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
        {
            visible = enabled = vsConnection.GetDebuggerCommandBuilder() != null;
        }

        /// <summary>
        /// Runs the session manager lookup through the connection's debugger commands; its HOST
        /// and PORT outputs are left on the command for the engine.
        /// </summary>
        public static void LaunchDebugger(VSConnection vsConnection, string procedureName, string procedureSchema, string specificName)
        {
            DebuggerCommandBuilder builder = vsConnection.GetDebuggerCommandBuilder();
            if (builder == null)
            {
                throw new NotSupportedException("No debugger for " + procedureSchema + "." + procedureName + " on this server");
            }
            VSCommand lookup = builder.GetLookupSessionManagerCommand();
            lookup.DbCommandInst.ExecuteNonQuery();
        }
    }
}
