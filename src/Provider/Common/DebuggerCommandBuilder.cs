using System;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Builds the commands through which the debugger talks to the server's debugger procedures
    /// (client set-up, requests and reports, and the session manager). A connection whose server
    /// can debug routines returns a subclass that builds them for its server.
    /// </summary>
    public class DebuggerCommandBuilder
    {
        public DebuggerCommandBuilder()
        {
        }

        public virtual VSCommand GetInitializeClientCommand()
        {
            throw NotBuilt("InitializeClient");
        }

        public virtual VSCommand GetRecvClientReportsCommand()
        {
            throw NotBuilt("RecvClientReports");
        }

        public virtual VSCommand GetSendClientCommandsCommand()
        {
            throw NotBuilt("SendClientCommands");
        }

        public virtual VSCommand GetSendClientRequestsCommand()
        {
            throw NotBuilt("SendClientRequests");
        }

        public virtual VSCommand GetTerminateClientCommand()
        {
            throw NotBuilt("TerminateClient");
        }

        public virtual VSCommand GetEndSessionManagerCommand()
        {
            throw NotBuilt("EndSessionManager");
        }

        public virtual VSCommand GetLookupSessionManagerCommand()
        {
            throw NotBuilt("LookupSessionManager");
        }

        public virtual VSCommand GetPingSessionManagerCommand()
        {
            throw NotBuilt("PingSessionManager");
        }

        public virtual VSCommand GetRunSessionManagerCommand()
        {
            throw NotBuilt("RunSessionManager");
        }

        private NotSupportedException NotBuilt(string command)
        {
            return new NotSupportedException(GetType().Name + " builds no " + command + " command");
        }
    }
}
