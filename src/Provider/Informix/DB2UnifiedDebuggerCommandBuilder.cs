/*
 * Builds and caches the stored-procedure commands that a debugger client uses to call the
 * server-side debugger routines over the connection given at construction. Each public Get method
 * returns a cached command and creates it on first use by calling the matching protected virtual
 * build method. That build method asks the connection for a stored-procedure command and attaches
 * a fixed list of named parameters. The build methods share one pattern: a short text HOST and an
 * integer PORT identify the session manager, while XML and binary payloads travel as binary
 * parameters, typed Blob when the provider parameter is a DB2Parameter. The only state is the
 * connection and the nine cached command fields.
 */
using System;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.DB2;
using System.Data;

namespace IBM.Data.Tools.Provider.Informix
{
	/// <summary>
	/// This class is an override that creates the DB2 version of Commands for talking to the Debugger
	/// Each Get method checks to see if the command has already been built and if not builds and caches it
	/// each method returns the appropriate command for the explicitly named action against the debugger SPs.
	/// See the DebuggerCommandBuilder base class to see usages of this class.
	/// </summary>
	public class DB2UnifiedDebuggerCommandBuilder : DebuggerCommandBuilder
	{
		/// <summary>
		/// The connection every build method creates its command from; it is set once in the
		/// constructor, so every cached command belongs to this one connection for the life of the
		/// builder.
		/// </summary>
		private VSConnectionIfx1170	conn;
		/// <summary>
		/// Cache fields, one per stored procedure; each stays null until its Get method runs once,
		/// and from then on holds the same command instance for as long as this builder lives.
		/// </summary>
		private VSCommand initialize;
		private VSCommand recvClient;
		private VSCommand sendCommands;
		private VSCommand sendRequests;
		private VSCommand terminateClient;
		/// <summary>
		/// The last four caches hold the session-manager commands, which carry no XMLREQUEST
		/// parameter, unlike the five client commands above.
		/// </summary>
		private VSCommand endSessionManager;
		private VSCommand lookupSessionManager;
		private VSCommand pingSessionManager;
		private VSCommand runSessionManager;

		/// <summary>
        /// Constructor - just store the VSConnectionIfx1170 for future actions
        /// </summary>
		/// <param name="connection">VSConnectionIfx1170 - the connection being used</param>
		public DB2UnifiedDebuggerCommandBuilder(VSConnectionIfx1170 connection) : base()
		{
			// Only stores the reference; no command is built here and nothing checks for null, so
			// a null connection first surfaces as a NullReferenceException when a build method
			// calls conn.CreateCommand.
			this.conn = connection;
		}
		
		/// <summary>
        /// Builds the command for SYSPROC.DBG_InitializeClient
        /// </summary>
		protected virtual VSCommand buildInitializeClientCommand()
		{
			// Uses the VSConnection and can construct VSXX objects with our wrappers 
			// around native classes in a DB2/ADO/OLE independent fashion. 
			VSCommand cmd = conn.CreateCommand("SYSPROC.DBG_InitializeClient", CommandType.StoredProcedure);
			
			// HOST is ANSI text capped at 128 characters; together with PORT it names the session
			// manager that the procedure works against.
			VSParameter hostParam;
			// CreateParameter returns a wrapper; its DbParameterInst is the provider's own
			// parameter object, and every setting below is made on that inner object.
			hostParam = cmd.CreateParameter();
			hostParam.DbParameterInst.ParameterName = "HOST";
			hostParam.DbParameterInst.DbType = DbType.AnsiString;
			hostParam.DbParameterInst.Size = 128;
			// SourceColumn, SourceColumnNullMapping and SourceVersion are ADO.NET DataAdapter
			// mapping settings; they only come into play when the parameter is used in a
			// DataAdapter update, not when the command is executed directly.
			hostParam.DbParameterInst.SourceColumnNullMapping = false;
			hostParam.DbParameterInst.SourceColumn = "HOST";
			hostParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			// The value starts as null; because the Get method caches this command, any value a
			// caller assigns later stays on the parameter until it is overwritten on the next use.
			hostParam.DbParameterInst.Value = null;
			
			
			// The inner provider parameter is added to the inner provider command's collection
			// here. Parameters land in the collection in add order, so for this command the layout
			// is HOST, PORT, XMLREQUEST, XMLREPLY.
			cmd.DbCommandInst.Parameters.Add(hostParam.DbParameterInst);

			// PORT is a 32-bit signed integer input, whose range easily covers any TCP port number
			// from 0 to 65535.
			VSParameter portParam;
			portParam = cmd.CreateParameter();
			portParam.DbParameterInst.ParameterName = "PORT";
			portParam.DbParameterInst.DbType = DbType.Int32;
			portParam.DbParameterInst.Direction = ParameterDirection.Input;
			portParam.DbParameterInst.SourceColumnNullMapping = false;
			portParam.DbParameterInst.SourceColumn = "PORT";
			portParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			portParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(portParam.DbParameterInst);

			VSParameter xmlrequestParam;
			xmlrequestParam = cmd.CreateParameter();
			xmlrequestParam.DbParameterInst.ParameterName = "XMLREQUEST";
			// When the wrapper holds a DB2Parameter, the provider-specific DB2Type.Blob is set;
			// any other provider parameter gets the generic DbType.Binary instead. The same
			// builder therefore works whichever parameter class the connection produces.
			if (xmlrequestParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlrequestParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlrequestParam.DbParameterInst.DbType = DbType.Binary;
			// 32768 bytes is 32 × 1024, so the request payload in this parameter is capped at 32
			// KB.
			xmlrequestParam.DbParameterInst.Size = 32768;
			xmlrequestParam.DbParameterInst.Direction = ParameterDirection.Input;
			xmlrequestParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlrequestParam.DbParameterInst.SourceColumn = "XMLREQUEST";
			xmlrequestParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlrequestParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmlrequestParam.DbParameterInst);

			// XMLREPLY is the procedure's output; after execution the reply bytes are read back
			// from this parameter's Value.
			VSParameter xmlreplyParam;
			xmlreplyParam = cmd.CreateParameter();
			xmlreplyParam.DbParameterInst.ParameterName = "XMLREPLY";
			if (xmlreplyParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlreplyParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlreplyParam.DbParameterInst.DbType = DbType.Binary;

			xmlreplyParam.DbParameterInst.Size = 32768;
			// Output direction together with the 32768 Size tells the provider how large a buffer
			// to reserve for the returned bytes.
			xmlreplyParam.DbParameterInst.Direction = ParameterDirection.Output;
			xmlreplyParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlreplyParam.DbParameterInst.SourceColumn = "XMLREPLY";
			xmlreplyParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlreplyParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmlreplyParam.DbParameterInst);

			// Returned without being executed; GetInitializeClientCommand stores this instance, so
			// this parameter list is assembled only once per builder.
			return cmd;
		}
		
		/// <summary>
        /// Builds the command for SYSPROC.DBG_RecvClientReports
        /// </summary>
		protected virtual VSCommand buildRecvClientReportsCommand()
		{
			// Uses the VSConnection and can construct VSXX objects with our wrappers 
			// around native classes in a DB2/ADO/OLE independent fashion. 
			VSCommand cmd = conn.CreateCommand("SYSPROC.DBG_RecvClientReports", CommandType.StoredProcedure);
			
			// This command starts with the same HOST, PORT, XMLREQUEST and XMLREPLY layout as the
			// initialize command. It then adds two more outputs, XMLDATA and BINDATA, so one call
			// to this procedure returns three payloads.
			VSParameter hostParam;
			hostParam = cmd.CreateParameter();
			hostParam.DbParameterInst.ParameterName = "HOST";
			hostParam.DbParameterInst.DbType = DbType.AnsiString;
			hostParam.DbParameterInst.Size = 128;
			hostParam.DbParameterInst.Direction = ParameterDirection.Input;
			hostParam.DbParameterInst.SourceColumnNullMapping = false;
			hostParam.DbParameterInst.SourceColumn = "HOST";
			hostParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			hostParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(hostParam.DbParameterInst);

			VSParameter portParam;
			portParam = cmd.CreateParameter();
			portParam.DbParameterInst.ParameterName = "PORT";
			portParam.DbParameterInst.DbType = DbType.Int32;
			portParam.DbParameterInst.Direction = ParameterDirection.Input;
			portParam.DbParameterInst.SourceColumnNullMapping = false;
			portParam.DbParameterInst.SourceColumn = "PORT";
			portParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			portParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(portParam.DbParameterInst);

			VSParameter xmlrequestParam;
			xmlrequestParam = cmd.CreateParameter();
			xmlrequestParam.DbParameterInst.ParameterName = "XMLREQUEST";
			// Same provider check as every binary parameter: Blob for a DB2Parameter, Binary
			// otherwise.
			if (xmlrequestParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlrequestParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlrequestParam.DbParameterInst.DbType = DbType.Binary;
			xmlrequestParam.DbParameterInst.Size = 32768;
			xmlrequestParam.DbParameterInst.Direction = ParameterDirection.Input;
			xmlrequestParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlrequestParam.DbParameterInst.SourceColumn = "XMLREQUEST";
			xmlrequestParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlrequestParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmlrequestParam.DbParameterInst);

			VSParameter xmlreplyParam;
			xmlreplyParam = cmd.CreateParameter();
			xmlreplyParam.DbParameterInst.ParameterName = "XMLREPLY";
			if (xmlreplyParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlreplyParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlreplyParam.DbParameterInst.DbType = DbType.Binary;
			xmlreplyParam.DbParameterInst.Size = 32768;
			xmlreplyParam.DbParameterInst.Direction = ParameterDirection.Output;
			xmlreplyParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlreplyParam.DbParameterInst.SourceColumn = "XMLREPLY";
			xmlreplyParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlreplyParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmlreplyParam.DbParameterInst);

			// XMLDATA is an output here, the opposite of the send-commands procedure, where the
			// same name carries data in.
			VSParameter xmldataParam;
			xmldataParam = cmd.CreateParameter();
			xmldataParam.DbParameterInst.ParameterName = "XMLDATA";
			if (xmldataParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmldataParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmldataParam.DbParameterInst.DbType = DbType.Binary;

			xmldataParam.DbParameterInst.Size = 32768;
			xmldataParam.DbParameterInst.Direction = ParameterDirection.Output;
			xmldataParam.DbParameterInst.SourceColumnNullMapping = false;
			xmldataParam.DbParameterInst.SourceColumn = "XMLDATA";
			xmldataParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmldataParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmldataParam.DbParameterInst);

			// BINDATA is the last of three 32768-byte outputs; each has its own buffer, so one
			// call can bring back up to 3 × 32768 = 98304 bytes in total.
			VSParameter bindataParam;
			bindataParam = cmd.CreateParameter();
			bindataParam.DbParameterInst.ParameterName = "BINDATA";
			if (bindataParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)bindataParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				bindataParam.DbParameterInst.DbType = DbType.Binary;
			bindataParam.DbParameterInst.Size = 32768;
			bindataParam.DbParameterInst.Direction = ParameterDirection.Output;
			bindataParam.DbParameterInst.SourceColumnNullMapping = false;
			bindataParam.DbParameterInst.SourceColumn = "BINDATA";
			bindataParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			bindataParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(bindataParam.DbParameterInst);

			// Final layout: HOST, PORT, XMLREQUEST in; XMLREPLY, XMLDATA, BINDATA out, in that
			// order.
			return cmd;
		}
		
		/// <summary>
        /// Builds the command for SYSPROC.DBG_SendClientCommands
        /// </summary>
		protected virtual VSCommand buildSendClientCommandsCommand()
		{
			// Uses the VSConnection and can construct VSXX objects with our wrappers 
			// around native classes in a DB2/ADO/OLE independent fashion. 
			VSCommand cmd = conn.CreateCommand("SYSPROC.DBG_SendClientCommands", CommandType.StoredProcedure);
			
			// HOST and PORT are inputs here, just as in the other client procedures, and are added
			// first.
			VSParameter hostParam;
			hostParam = cmd.CreateParameter();
			hostParam.DbParameterInst.ParameterName = "HOST";
			hostParam.DbParameterInst.DbType = DbType.AnsiString;
			hostParam.DbParameterInst.Size = 128;
			hostParam.DbParameterInst.Direction = ParameterDirection.Input;
			hostParam.DbParameterInst.SourceColumnNullMapping = false;
			hostParam.DbParameterInst.SourceColumn = "HOST";
			hostParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			hostParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(hostParam.DbParameterInst);

			VSParameter portParam;
			portParam = cmd.CreateParameter();
			portParam.DbParameterInst.ParameterName = "PORT";
			portParam.DbParameterInst.DbType = DbType.Int32;
			portParam.DbParameterInst.Direction = ParameterDirection.Input;
			portParam.DbParameterInst.SourceColumnNullMapping = false;
			portParam.DbParameterInst.SourceColumn = "PORT";
			portParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			portParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(portParam.DbParameterInst);

			VSParameter xmlrequestParam;
			xmlrequestParam = cmd.CreateParameter();
			xmlrequestParam.DbParameterInst.ParameterName = "XMLREQUEST";
			if (xmlrequestParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlrequestParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlrequestParam.DbParameterInst.DbType = DbType.Binary;
			xmlrequestParam.DbParameterInst.Size = 32768;
			xmlrequestParam.DbParameterInst.Direction = ParameterDirection.Input;
			xmlrequestParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlrequestParam.DbParameterInst.SourceColumn = "XMLREQUEST";
			xmlrequestParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlrequestParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmlrequestParam.DbParameterInst);

			// In this procedure XMLDATA and BINDATA are inputs, carrying 32768-byte payloads to
			// the server alongside XMLREQUEST.
			VSParameter xmldataParam;
			xmldataParam = cmd.CreateParameter();
			xmldataParam.DbParameterInst.ParameterName = "XMLDATA";
			if (xmldataParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmldataParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmldataParam.DbParameterInst.DbType = DbType.Binary;
			xmldataParam.DbParameterInst.Size = 32768;
			xmldataParam.DbParameterInst.Direction = ParameterDirection.Input;
			xmldataParam.DbParameterInst.SourceColumnNullMapping = false;
			xmldataParam.DbParameterInst.SourceColumn = "XMLDATA";
			xmldataParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmldataParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmldataParam.DbParameterInst);

			VSParameter bindataParam;
			bindataParam = cmd.CreateParameter();
			bindataParam.DbParameterInst.ParameterName = "BINDATA";
			if (bindataParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)bindataParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				bindataParam.DbParameterInst.DbType = DbType.Binary;
			bindataParam.DbParameterInst.Size = 32768;
			// Input direction; together with XMLREQUEST and XMLDATA, up to 3 × 32768 = 98304 bytes
			// can be sent in one call.
			bindataParam.DbParameterInst.Direction = ParameterDirection.Input;
			bindataParam.DbParameterInst.SourceColumnNullMapping = false;
			bindataParam.DbParameterInst.SourceColumn = "BINDATA";
			bindataParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			bindataParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(bindataParam.DbParameterInst);

			// XMLREPLY is added after the three payload inputs, not right after XMLREQUEST as in
			// the other client commands. Positions in the collection follow add order, so code
			// that reads parameters by index must use HOST, PORT, XMLREQUEST, XMLDATA, BINDATA,
			// XMLREPLY.
			VSParameter xmlreplyParam;
			xmlreplyParam = cmd.CreateParameter();
			xmlreplyParam.DbParameterInst.ParameterName = "XMLREPLY";
			if (xmlreplyParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlreplyParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlreplyParam.DbParameterInst.DbType = DbType.Binary;
			xmlreplyParam.DbParameterInst.Size = 32768;
			xmlreplyParam.DbParameterInst.Direction = ParameterDirection.Output;
			xmlreplyParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlreplyParam.DbParameterInst.SourceColumn = "XMLREPLY";
			xmlreplyParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlreplyParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmlreplyParam.DbParameterInst);

			// Returned unexecuted for GetSendClientCommandsCommand to cache.
			return cmd;
		}
		
		/// <summary>
        /// Builds the command for SYSPROC.DBG_SendClientRequests
        /// </summary>
		protected virtual VSCommand buildSendClientRequestsCommand()
		{
			// Uses the VSConnection and can construct VSXX objects with our wrappers 
			// around native classes in a DB2/ADO/OLE independent fashion. 
			VSCommand cmd = conn.CreateCommand("SYSPROC.DBG_SendClientRequests", CommandType.StoredProcedure);
			
			// This command uses the four-parameter client layout: HOST, PORT and XMLREQUEST go in,
			// and XMLREPLY comes out.
			VSParameter hostParam;
			hostParam = cmd.CreateParameter();
			hostParam.DbParameterInst.ParameterName = "HOST";
			hostParam.DbParameterInst.DbType = DbType.AnsiString;
			hostParam.DbParameterInst.Size = 128;
			hostParam.DbParameterInst.Direction = ParameterDirection.Input;
			hostParam.DbParameterInst.SourceColumnNullMapping = false;
			hostParam.DbParameterInst.SourceColumn = "HOST";
			hostParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			hostParam.DbParameterInst.Value = null;
			
			cmd.DbCommandInst.Parameters.Add(hostParam.DbParameterInst);

			VSParameter portParam;
			portParam = cmd.CreateParameter();
			portParam.DbParameterInst.ParameterName = "PORT";
			portParam.DbParameterInst.DbType = DbType.Int32;
			portParam.DbParameterInst.Direction = ParameterDirection.Input;
			portParam.DbParameterInst.SourceColumnNullMapping = false;
			portParam.DbParameterInst.SourceColumn = "PORT";
			portParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			portParam.DbParameterInst.Value = null;
			
			cmd.DbCommandInst.Parameters.Add(portParam.DbParameterInst);

			VSParameter xmlrequestParam;
			xmlrequestParam = cmd.CreateParameter();
			xmlrequestParam.DbParameterInst.ParameterName = "XMLREQUEST";
			if (xmlrequestParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlrequestParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlrequestParam.DbParameterInst.DbType = DbType.Binary;
			// The request travels in a 32768-byte binary input, typed by the provider check above.
			xmlrequestParam.DbParameterInst.Size = 32768;
			xmlrequestParam.DbParameterInst.Direction = ParameterDirection.Input;
			xmlrequestParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlrequestParam.DbParameterInst.SourceColumn = "XMLREQUEST";
			xmlrequestParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlrequestParam.DbParameterInst.Value = null;
		
			cmd.DbCommandInst.Parameters.Add(xmlrequestParam.DbParameterInst);

			VSParameter xmlreplyParam;
			xmlreplyParam = cmd.CreateParameter();
			xmlreplyParam.DbParameterInst.ParameterName = "XMLREPLY";
			if (xmlreplyParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlreplyParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlreplyParam.DbParameterInst.DbType = DbType.Binary;
			// The reply buffer is 32768 bytes, the same size as the request buffer.
			xmlreplyParam.DbParameterInst.Size = 32768;
			xmlreplyParam.DbParameterInst.Direction = ParameterDirection.Output;
			xmlreplyParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlreplyParam.DbParameterInst.SourceColumn = "XMLREPLY";
			xmlreplyParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlreplyParam.DbParameterInst.Value = null;
			
			cmd.DbCommandInst.Parameters.Add(xmlreplyParam.DbParameterInst);

			// Returned unexecuted; GetSendClientRequestsCommand caches it.
			return cmd;
		}
		
		/// <summary>
        /// Builds the command for SYSPROC.DBG_TerminateClient
        /// </summary>
		protected virtual VSCommand buildTerminateClientCommand()
		{
			// Uses the VSConnection and can construct VSXX objects with our wrappers 
			// around native classes in a DB2/ADO/OLE independent fashion. 
			VSCommand cmd = conn.CreateCommand("SYSPROC.DBG_TerminateClient", CommandType.StoredProcedure);
			
			// Terminate uses the same four-parameter layout: HOST, PORT and XMLREQUEST in,
			// XMLREPLY out, added in that order.
			VSParameter hostParam;
			hostParam = cmd.CreateParameter();
			hostParam.DbParameterInst.ParameterName = "HOST";
			hostParam.DbParameterInst.DbType = DbType.AnsiString;
			hostParam.DbParameterInst.Size = 128;
			hostParam.DbParameterInst.Direction = ParameterDirection.Input;
			hostParam.DbParameterInst.SourceColumnNullMapping = false;
			hostParam.DbParameterInst.SourceColumn = "HOST";
			hostParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			hostParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(hostParam.DbParameterInst);

			VSParameter portParam;
			portParam = cmd.CreateParameter();
			portParam.DbParameterInst.ParameterName = "PORT";
			portParam.DbParameterInst.DbType = DbType.Int32;
			portParam.DbParameterInst.Direction = ParameterDirection.Input;
			portParam.DbParameterInst.SourceColumnNullMapping = false;
			portParam.DbParameterInst.SourceColumn = "PORT";
			portParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			portParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(portParam.DbParameterInst);

			VSParameter xmlrequestParam;
			xmlrequestParam = cmd.CreateParameter();
			xmlrequestParam.DbParameterInst.ParameterName = "XMLREQUEST";
			if (xmlrequestParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlrequestParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlrequestParam.DbParameterInst.DbType = DbType.Binary;
			xmlrequestParam.DbParameterInst.Size = 32768;
			xmlrequestParam.DbParameterInst.Direction = ParameterDirection.Input;
			xmlrequestParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlrequestParam.DbParameterInst.SourceColumn = "XMLREQUEST";
			xmlrequestParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlrequestParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmlrequestParam.DbParameterInst);

			VSParameter xmlreplyParam;
			xmlreplyParam = cmd.CreateParameter();
			xmlreplyParam.DbParameterInst.ParameterName = "XMLREPLY";
			if (xmlreplyParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlreplyParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlreplyParam.DbParameterInst.DbType = DbType.Binary;
			// 32768-byte output buffer for the reply.
			xmlreplyParam.DbParameterInst.Size = 32768;
			xmlreplyParam.DbParameterInst.Direction = ParameterDirection.Output;
			xmlreplyParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlreplyParam.DbParameterInst.SourceColumn = "XMLREPLY";
			xmlreplyParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlreplyParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmlreplyParam.DbParameterInst);

			// Returned unexecuted for GetTerminateClientCommand to cache.
			return cmd;
		}
		
		/// <summary>
        /// Builds the command for SYSPROC.DBG_EndSessionManager
        /// </summary>
		protected virtual VSCommand buildEndSessionManagerCommand()
		{
			// Uses the VSConnection and can construct VSXX objects with our wrappers 
			// around native classes in a DB2/ADO/OLE independent fashion. 
			VSCommand cmd = conn.CreateCommand("SYSPROC.DBG_EndSessionManager", CommandType.StoredProcedure);
			
			// Session-manager commands carry no XMLREQUEST; this one sends only HOST and PORT and
			// gets XMLREPLY back.
			VSParameter hostParam;
			hostParam = cmd.CreateParameter();
			hostParam.DbParameterInst.ParameterName = "HOST";
			hostParam.DbParameterInst.DbType = DbType.AnsiString;
			hostParam.DbParameterInst.Size = 128;
			hostParam.DbParameterInst.Direction = ParameterDirection.Input;
			hostParam.DbParameterInst.SourceColumnNullMapping = false;
			hostParam.DbParameterInst.SourceColumn = "HOST";
			hostParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			hostParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(hostParam.DbParameterInst);

			VSParameter portParam;
			portParam = cmd.CreateParameter();
			portParam.DbParameterInst.ParameterName = "PORT";
			portParam.DbParameterInst.DbType = DbType.Int32;
			portParam.DbParameterInst.Direction = ParameterDirection.Input;
			portParam.DbParameterInst.SourceColumnNullMapping = false;
			portParam.DbParameterInst.SourceColumn = "PORT";
			portParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			portParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(portParam.DbParameterInst);

			VSParameter xmlreplyParam;
			xmlreplyParam = cmd.CreateParameter();
			xmlreplyParam.DbParameterInst.ParameterName = "XMLREPLY";
			// Same Blob-or-Binary choice as the client commands, driven by the provider parameter
			// class.
			if (xmlreplyParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlreplyParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlreplyParam.DbParameterInst.DbType = DbType.Binary;
			// Output direction lets the caller read the reply from this parameter's Value once the
			// procedure has run.
			xmlreplyParam.DbParameterInst.Direction = ParameterDirection.Output;
			xmlreplyParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlreplyParam.DbParameterInst.SourceColumn = "XMLREPLY";
			xmlreplyParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlreplyParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmlreplyParam.DbParameterInst);

			// Layout: HOST, PORT in; XMLREPLY out.
			return cmd;
		}
		
		/// <summary>
        /// Builds the command for SYSPROC.DBG_LookupSessionManager
        /// </summary>
		protected virtual VSCommand buildLookupSessionManagerCommand()
		{
			// Uses the VSConnection and can construct VSXX objects with our wrappers 
			// around native classes in a DB2/ADO/OLE independent fashion. 
			VSCommand cmd = conn.CreateCommand("SYSPROC.DBG_LookupSessionManager", CommandType.StoredProcedure);
			
			// Here HOST and PORT are outputs, not inputs: the procedure reports them, and the
			// caller reads both values from these parameters after execution.
			VSParameter hostParam;
			hostParam = cmd.CreateParameter();
			hostParam.DbParameterInst.ParameterName = "HOST";
			hostParam.DbParameterInst.DbType = DbType.AnsiString;
			hostParam.DbParameterInst.Size = 128;
			// With Output direction, the 128 Size is the buffer the provider reserves for the
			// returned host text.
			hostParam.DbParameterInst.Direction = ParameterDirection.Output;
			hostParam.DbParameterInst.SourceColumnNullMapping = false;
			hostParam.DbParameterInst.SourceColumn = "HOST";
			hostParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			hostParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(hostParam.DbParameterInst);

			VSParameter portParam;
			portParam = cmd.CreateParameter();
			portParam.DbParameterInst.ParameterName = "PORT";
			portParam.DbParameterInst.DbType = DbType.Int32;
			// PORT comes back as a 32-bit integer in this parameter's Value.
			portParam.DbParameterInst.Direction = ParameterDirection.Output;
			portParam.DbParameterInst.SourceColumnNullMapping = false;
			portParam.DbParameterInst.SourceColumn = "PORT";
			portParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			portParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(portParam.DbParameterInst);

			// Only two parameters, both outputs, so there is nothing for the caller to fill in
			// before executing this command.
			return cmd;
		}
		
		/// <summary>
        /// Builds the command for SYSPROC.DBG_PingSessionManager
        /// </summary>
		protected virtual VSCommand buildPingSessionManagerCommand()
		{
			// Uses the VSConnection and can construct VSXX objects with our wrappers 
			// around native classes in a DB2/ADO/OLE independent fashion. 
			VSCommand cmd = conn.CreateCommand("SYSPROC.DBG_PingSessionManager", CommandType.StoredProcedure);
			
			// Ping sends HOST and PORT and returns XMLREPLY, the same layout as the end-session
			// command.
			VSParameter hostParam;
			hostParam = cmd.CreateParameter();
			hostParam.DbParameterInst.ParameterName = "HOST";
			hostParam.DbParameterInst.DbType = DbType.AnsiString;
			hostParam.DbParameterInst.Size = 128;
			hostParam.DbParameterInst.Direction = ParameterDirection.Input;
			hostParam.DbParameterInst.SourceColumnNullMapping = false;
			hostParam.DbParameterInst.SourceColumn = "HOST";
			hostParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			hostParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(hostParam.DbParameterInst);

			VSParameter portParam;
			portParam = cmd.CreateParameter();
			portParam.DbParameterInst.ParameterName = "PORT";
			portParam.DbParameterInst.DbType = DbType.Int32;
			portParam.DbParameterInst.Direction = ParameterDirection.Input;
			portParam.DbParameterInst.SourceColumnNullMapping = false;
			portParam.DbParameterInst.SourceColumn = "PORT";
			portParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			portParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(portParam.DbParameterInst);

			VSParameter xmlreplyParam;
			xmlreplyParam = cmd.CreateParameter();
			xmlreplyParam.DbParameterInst.ParameterName = "XMLREPLY";
			if (xmlreplyParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlreplyParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlreplyParam.DbParameterInst.DbType = DbType.Binary;
			// The reply is read from Value after execution.
			xmlreplyParam.DbParameterInst.Direction = ParameterDirection.Output;
			xmlreplyParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlreplyParam.DbParameterInst.SourceColumn = "XMLREPLY";
			xmlreplyParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlreplyParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(xmlreplyParam.DbParameterInst);

			// Returned unexecuted for GetPingSessionManagerCommand to cache.
			return cmd;
		}
		
		/// <summary>
        /// Builds the command for SYSPROC.DBG_RunSessionManager
        /// </summary>
		protected virtual VSCommand buildRunSessionManagerCommand()
		{
			// Uses the VSConnection and can construct VSXX objects with our wrappers 
			// around native classes in a DB2/ADO/OLE independent fashion. 
			VSCommand cmd = conn.CreateCommand("SYSPROC.DBG_RunSessionManager", CommandType.StoredProcedure);
			
			// The run command has no HOST; it takes PORT and IDLETIMEOUT in and returns XMLREPLY,
			// in that order.
			VSParameter portParam;
			portParam = cmd.CreateParameter();
			portParam.DbParameterInst.ParameterName = "PORT";
			portParam.DbParameterInst.DbType = DbType.Int32;
			portParam.DbParameterInst.Direction = ParameterDirection.Input;
			portParam.DbParameterInst.SourceColumnNullMapping = false;
			portParam.DbParameterInst.SourceColumn = "PORT";
			portParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			portParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(portParam.DbParameterInst);

			// IDLETIMEOUT is a 32-bit integer input, added second, after PORT.
			VSParameter idletimeoutParam;
			idletimeoutParam = cmd.CreateParameter();
			idletimeoutParam.DbParameterInst.ParameterName = "IDLETIMEOUT";
			idletimeoutParam.DbParameterInst.DbType = DbType.Int32;
			idletimeoutParam.DbParameterInst.Direction = ParameterDirection.Input;
			idletimeoutParam.DbParameterInst.SourceColumnNullMapping = false;
			idletimeoutParam.DbParameterInst.SourceColumn = "IDLETIMEOUT";
			idletimeoutParam.DbParameterInst.Value = null;
			
			
			cmd.DbCommandInst.Parameters.Add(idletimeoutParam.DbParameterInst);

			VSParameter xmlreplyParam;
			xmlreplyParam = cmd.CreateParameter();
			xmlreplyParam.DbParameterInst.ParameterName = "XMLREPLY";
			if (xmlreplyParam.DbParameterInst is DB2Parameter)
				((DB2Parameter)xmlreplyParam.DbParameterInst).DB2Type = DB2Type.Blob;
			else
				xmlreplyParam.DbParameterInst.DbType = DbType.Binary;
			// Output direction; the reply is read from Value after execution.
			xmlreplyParam.DbParameterInst.Direction = ParameterDirection.Output;
			xmlreplyParam.DbParameterInst.SourceColumnNullMapping = false;
			xmlreplyParam.DbParameterInst.SourceColumn = "XMLREPLY";
			xmlreplyParam.DbParameterInst.SourceVersion = DataRowVersion.Current;
			xmlreplyParam.DbParameterInst.Value = null;
			
			cmd.DbCommandInst.Parameters.Add(xmlreplyParam.DbParameterInst);

			// Layout: PORT, IDLETIMEOUT in; XMLREPLY out.
			return cmd;
		}
		
		/// <summary>
        /// Gets the command for SYSPROC.DBG_InitializeClient 
        /// <seealso cref="DebuggerCommandBuilder.GetInitializeClientCommand"></seealso>
        /// </summary>
		public override VSCommand GetInitializeClientCommand() 
		{ 
			// Lazy creation: the first call builds and stores the command, and later calls return
			// that same instance. Parameter values left from a previous execution are therefore
			// still set when it is handed out again. Because the build method is virtual, a
			// subclass override decides what gets cached.
			if (initialize == null) 
				initialize = buildInitializeClientCommand();
			return initialize; 
		}
		
		/// <summary>
        /// Gets the command for SYSPROC.DBG_RecvClientReports 
        /// <seealso cref="DebuggerCommandBuilder.GetRecvClientReportsCommand"></seealso>
        /// </summary>
		public override VSCommand GetRecvClientReportsCommand() 
		{ 
			// recvClient caches the receive-reports command with the same null check, so its seven
			// parameters are built once per builder.
			if (recvClient == null) 
				recvClient = buildRecvClientReportsCommand();
			return recvClient; 
		}
		
		/// <summary>
        /// Gets the command for SYSPROC.DBG_SendClientCommands 
        /// <seealso cref="DebuggerCommandBuilder.GetSendClientCommandsCommand"></seealso>
        /// </summary>
		public override VSCommand GetSendClientCommandsCommand() 
		{ 
			// sendCommands caches the command whose XMLREPLY sits last in the parameter order.
			if (sendCommands == null) 
				sendCommands = buildSendClientCommandsCommand();
			return sendCommands; 
		}
		
		/// <summary>
        /// Gets the command for SYSPROC.DBG_SendClientRequests 
        /// <seealso cref="DebuggerCommandBuilder.GetSendClientRequestsCommand"></seealso>
        /// </summary>
		public override VSCommand GetSendClientRequestsCommand() 
		{ 
			// First call builds the four-parameter send-requests command; later calls reuse it.
			if (sendRequests == null) 
				sendRequests = buildSendClientRequestsCommand();
			return sendRequests; 
		}
		
		/// <summary>
        /// Gets the command for SYSPROC.DBG_TerminateClient 
        /// <seealso cref="DebuggerCommandBuilder.GetTerminateClientCommand"></seealso>
        /// </summary>
		public override VSCommand GetTerminateClientCommand() 
		{ 
			// Built on first request only; until then terminateClient stays null.
			if (terminateClient == null) 
				terminateClient = buildTerminateClientCommand();
			return terminateClient; 
		}
		
		/// <summary>
        /// Gets the command for SYSPROC.DBG_EndSessionManager 
        /// <seealso cref="DebuggerCommandBuilder.GetEndSessionManagerCommand"></seealso>
        /// </summary>
		public override VSCommand GetEndSessionManagerCommand() 
		{ 
			// Same null-check cache for the end-session command.
			if (endSessionManager == null) 
				endSessionManager = buildEndSessionManagerCommand();
			return endSessionManager; 
		}
		
		/// <summary>
        /// Gets the command for SYSPROC.DBG_LookupSessionManager 
        /// <seealso cref="DebuggerCommandBuilder.GetLookupSessionManagerCommand"></seealso>
        /// </summary>
		public override VSCommand GetLookupSessionManagerCommand() 
		{ 
			// Lookup is cached like the others, so its output parameters keep the HOST and PORT
			// values from the last execution until it runs again.
			if (lookupSessionManager == null) 
				lookupSessionManager = buildLookupSessionManagerCommand();
			return lookupSessionManager; 
		}
		
		/// <summary>
        /// Gets the command for SYSPROC.DBG_PingSessionManager 
        /// <seealso cref="DebuggerCommandBuilder.GetPingSessionManagerCommand"></seealso>
        /// </summary>
		public override VSCommand GetPingSessionManagerCommand() 
		{ 
			// Ping is built on its first call and reused afterwards.
			if (pingSessionManager == null) 
				pingSessionManager = buildPingSessionManagerCommand();
			return pingSessionManager; 
		}
		
		/// <summary>
        /// Gets the command for SYSPROC.DBG_RunSessionManager 
        /// <seealso cref="DebuggerCommandBuilder.GetRunSessionManagerCommand"></seealso>
        /// </summary>
		public override VSCommand GetRunSessionManagerCommand() 
		{ 
			// Each getter fills only its own field, so calling one never builds any of the other
			// eight commands.
			if (runSessionManager == null) 
				runSessionManager = buildRunSessionManagerCommand();
			return runSessionManager; 
		}
	}
}
