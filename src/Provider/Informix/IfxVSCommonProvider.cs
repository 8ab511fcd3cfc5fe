using System;
using Microsoft.VisualStudio.Data;
using System.Data;
using System.Data.Common;


using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;

using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;
using IBM.Data.Informix;


namespace IBM.Data.Tools.Provider.Informix
{
    /// <summary>
    /// VSCommonProvider for Informix.  Contains the methods necessary to create and maintain an Informix connection
    /// </summary>
    public class IfxVSCommonProvider : VSProvider
    {
        /// <summary>
        /// The trace level for the connection component is set to Info each time a provider is
        /// constructed.
        /// </summary>
        public IfxVSCommonProvider()
            : base()
        {
             VSTrace.SetTraceLevel(VSComponent.VSCONNECTION, System.Diagnostics.TraceLevel.Info);
            // The connection string key that holds the user name.
            base.UserIDProperty = "User ID";
        }


        /// <summary>
        /// Gets the key to compare when editor help texts for providers are being generated
        /// </summary>
        /// <returns></returns>
        public override string GetValidateKey()
        {
            return "Informix";
        }

        /// <summary>
        /// Used to indicated which features between the IDE and the Provider are supported or unsupported
        /// </summary>		
        public override void SignUpFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTION).TraceInfo);
            VsaiDB2Trace.FncEntry(224);

            // SignUp the features which IDE need to know supported
            // The Provider should signup feature list once after it is created
            base.SignUpFeatureList();			
            // Call the base first so these settings are added to, or override, the default feature
            // list.
            base.ListOfFeatures.SetFeature (ProviderFeature.ConnectionLogText, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ProviderFeature.ConnectionChecksServerVersion, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ProviderFeature.ObjectTracking, SupportEnum.Supported);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTION).TraceInfo);
            VsaiDB2Trace.FncRetcode(224, 0);
            return;
        }


        /// <summary>
        /// Creates and returns a VS Connection object based on the passed-in DbConnection
        /// </summary>
        /// <param name="dbConnection">DbConnection of the database</param>
        /// <returns>A VSConnection object</returns>
        /// <exception cref="CreateConnectionException">If the VSConnection cannot be created</exception>
        public override VSConnection CreateConnection(DbConnection dbConnection)
        {
            IfxConnection conn = null;
            VSConnection vsConn = null;
            bool bOpen = false;
            string serverType = null;
            string serverVer = null;
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTION).TraceInfo);
            VsaiDB2Trace.FncEntry(225);
            if (dbConnection != null)
            {
                conn = dbConnection as IfxConnection;
                if (conn != null)
                {
                    try
                    {
                        // Open the connection only if it is closed, and remember that we did so
                        // that the finally block closes only a connection opened here.
                        if (conn.State == System.Data.ConnectionState.Closed)
                        {
                            conn.Open();
                            bOpen = true;
                        }
                        // Server type and version come from the open connection; both must be
                        // non-empty or creation fails.
                        serverType = conn.ServerType;
                        serverVer = conn.ServerVersion;

                        if (serverType != null && serverType.Length != 0)
                        {
                            if (serverVer != null && serverVer.Length != 0)
                            {
                                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTION).TraceError, serverVer);
                                // The manager chooses the connection implementation from the
                                // server type and version; the original DbConnection, not a copy,
                                // is passed on.
                                vsConn = VSConnectionManager.GetManager().GetConnection(serverType, serverVer, this, dbConnection);
                            }
                            else
                            {
                                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTION).TraceError, "Could not get ServerVersion from IfxConnection");
                                VsaiDB2Trace.FncData(225, 4, "Could not get ServerVersion from IfxConnection");
                                throw (new CreateConnectionException("Could not get ServerVersion from IfxConnection"));
                            }
                        }
                        else
                        {
                            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTION).TraceError, "Could not get ServerType from IfxConnection");
                            VsaiDB2Trace.FncData(225, 3, "Could not get ServerType from IfxConnection");
                            throw (new CreateConnectionException("Could not get ServerType from IfxConnection"));
                        }

                    }
                    catch (Exception e)
                    {
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTION).TraceError, "Could not create VSConnection:" + base.ExtensionName + dbConnection.ToString());
                        VsaiDB2Trace.FncData(225, 6, e.StackTrace);
                        throw (new CreateConnectionException("Could not create VSConnection:" + base.ExtensionName + dbConnection.ToString(), e));
                    }
                    finally
                    {
                        // Runs on success and on failure, so a connection opened only for the
                        // check never stays open.
                        if (bOpen == true) conn.Close();
                    }
                }
                else
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTION).TraceError, "CreateConnection: Could not cast DbConnection to IfxConnection");
                    VsaiDB2Trace.FncData(225, 2, "CreateConnection: Could not cast DbConnection to IfxConnection");
                    throw (new ArgumentException("CreateConnection: Could not cast DbConnection to IfxConnection"));
                }
            }
            else
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPROVIDER).TraceError, "CreateConnection: DbConnection is null");
                VsaiDB2Trace.FncData(225, 1, "CreateConnection: DbConnection is null");
                throw (new ArgumentException("CreateConnection: DbConnection is null"));
            }
            // Reached when the manager returns null for this server type and version.
            if (vsConn == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTION).TraceError, "Could not create VSConnection:" + base.ExtensionName + dbConnection.ToString());
                throw (new CreateConnectionException("Could not create VSConnection:" + base.ExtensionName + dbConnection.ToString()));
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTION).TraceInfo);
            VsaiDB2Trace.FncRetcode(225, 0);
            return vsConn;
        }


        /// <summary>
        /// Creates and returns a VS Connection object based on the passed-in DbConnection
        /// </summary>
        /// <param name="dbConnection">DbConnection of the database</param>
        /// <returns>A VSConnection object, or null if it could not be created</returns>
        public override VSConnection CreateConnection(DbConnection dbConnection, FilterInfo filterInfo)
        {

            // This overload ignores filterInfo and turns any failure into a null result instead of
            // an exception.
            VSConnection vsConn = null;
            try
            {
                vsConn = this.CreateConnection(dbConnection);
            }
            catch
            {
            }
            return vsConn;
        }

        protected override void InitializeFeatureList()
        {
            string[] typeNames;
            // The type names come from the provider assembly loaded by its full strong name; if
            // that assembly cannot be resolved, Type.GetType returns null and Enum.GetNames
            // throws.
            typeNames = Enum.GetNames(Type.GetType("IBM.Data.Informix.IfxType, IBM.Data.Informix, Version=9.0.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208"));
            if (typeNames != null)
            {
                foreach (string s in typeNames)
                {
                    // Each type starts as Unknown; its DbType comes from ConvertToDbType.
                    base.ListOfDataTypeFeatures.Add(s, SupportEnum.Unknown);
                    base.ListOfDataTypeInfoInst.Add(s, new VSDataTypeInfo(ConvertToDbType(s), s.Length));
                }
            }

            // Run the base initialisation after the provider types are added, then add the BYTE
            // mapping to binary and byte[].
            base.InitializeFeatureList();

            base.ListOfDatabaseTypeToDbTypeInst.Add("BYTE", DbType.Binary);
            base.ListOfDatabaseTypeToFWTypeInst.Add("BYTE", "System.Byte[]");
        }



        /// <summary>
        /// Converts the given database type to its equivalent .NET framework type
        /// </summary>
        /// <param name="ifxTypeName">Database type</param>
        /// <returns></returns>
        public override DbType ConvertToDbType(string ifxTypeName)
        {
            IfxType ifxType;

            if (ifxTypeName == null || ifxTypeName.Length == 0)
                throw new ArgumentException("ConvertToDbType");

            try
            {
                // Enum.Parse is case-sensitive here, so the name must match an IfxType member
                // exactly; any failure is rethrown as VSDataTypeException.
                object ifxObj = Enum.Parse(typeof(IfxType), ifxTypeName);
                if (ifxObj == null)
                    throw new VSDataTypeException("Could not ConvertToIfxType:  " + ifxTypeName);
                ifxType = (IfxType)ifxObj;
            }
            catch (Exception e)
            {
                throw new VSDataTypeException("Could not ConvertToIfxType", e);
            }
            return ifxType.GetDbType();
        }


        /// <summary>
        /// Creates a VSDataAdapter with the given select command
        /// </summary>
        /// <param name="vsSelectCommand">VSCommand to use as the select command</param>
        /// <returns>VSDataAdapher that's been created</returns>
        public override VSDataAdapter CreateDataAdapter(VSCommand vsSelectCommand)
        {
            // The select command must hold an IfxCommand or this cast throws InvalidCastException.
            DbDataAdapter da = new IfxDataAdapter((IfxCommand)vsSelectCommand.DbCommandInst);
            return new VSDataAdapter(da, this);
        }

        /// <summary>
        /// Creates and returns a VSDataAdapter in which Insert, Update and Delete DbCommands are all set
        /// </summary>
        /// <param name="vsSelectCommand">VSCommand to use to as the select or read command</param>
        /// <returns>VSDataAdapter</returns>
        /// <exception cref="ArgumentException">If vsSelectCommand is null</exception>
        public override VSDataAdapter CreateDASetAllCommands(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
                throw new ArgumentException("CreateDASetAllCommands");

            VSDataAdapter vsda = CreateDataAdapter(vsSelectCommand);

            // The command builder derives its statements from the adapter's select command, so
            // that command needs a connection and must return key or unique columns for update and
            // delete generation to succeed.
            IfxCommandBuilder cb = new IfxCommandBuilder((IfxDataAdapter)vsda.DbDataAdapterInst);

            vsda.DbDataAdapterInst.UpdateCommand = cb.GetUpdateCommand();
            vsda.DbDataAdapterInst.InsertCommand = cb.GetInsertCommand();
            vsda.DbDataAdapterInst.DeleteCommand = cb.GetDeleteCommand();

            return vsda;
        }

        /// <summary>
        /// Creates and returns a VSDataAdapter in which Insert DbCommand is set
        /// </summary>
        /// <param name="vsSelectCommand">VSCommand to use to as the select or read command</param>
        /// <returns>VSDataAdapter</returns>
        /// <exception cref="ArgumentException">If vsSelectCommand is null</exception>
        public override VSDataAdapter CreateDASetInsertCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
            {
                throw new ArgumentException("CreateDASetInsertCommand");
            }

            VSDataAdapter vsda = CreateDataAdapter(vsSelectCommand);

            IfxCommandBuilder cb = new IfxCommandBuilder((IfxDataAdapter)vsda.DbDataAdapterInst);

            vsda.DbDataAdapterInst.InsertCommand = cb.GetInsertCommand();

            return vsda;
        }

        /// <summary>
        /// Creates and returns a VSDataAdapter in which Delete DbCommand is set
        /// </summary>
        /// <param name="vsSelectCommand">VSCommand to use to as the select or read command</param>
        /// <returns>VSDataAdapter</returns>
        /// <exception cref="ArgumentException">If vsSelectCommand is null</exception>
        public override VSDataAdapter CreateDASetDeleteCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
                throw new ArgumentException("CreateDASetDeleteCommand");

            VSDataAdapter vsda = CreateDataAdapter(vsSelectCommand);

            IfxCommandBuilder cb = new IfxCommandBuilder((IfxDataAdapter)vsda.DbDataAdapterInst);

            vsda.DbDataAdapterInst.DeleteCommand = cb.GetDeleteCommand();

            return vsda;
        }

        /// <summary>
        /// Creates and returns a VSDataAdapter in which Update DbCommand is set
        /// </summary>
        /// <param name="vsSelectCommand">VSCommand to use to as the select or read command</param>
        /// <returns>VSDataAdapter</returns>
        /// <exception cref="ArgumentException">If vsSelectCommand is null</exception>
        public override VSDataAdapter CreateDASetUpdateCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
            {
                throw new ArgumentException("CreateDASetUpdateCommand");
            }

            VSDataAdapter vsda = CreateDataAdapter(vsSelectCommand);

            IfxCommandBuilder cb = new IfxCommandBuilder((IfxDataAdapter)vsda.DbDataAdapterInst);
            vsda.DbDataAdapterInst.UpdateCommand = cb.GetUpdateCommand();

            return vsda;

        }

        /// <summary>
        /// Auto-detects and populates the parameters of the given VSCommand
        /// </summary>
        /// <param name="vsCmd">VSCommand wrapper containing an Informix Command</param>
        /// <exception cref="ArgumentException">If the vsCmd or the vsCmd's dbCommand is null</exception>
        public override void DeriveParameters(ref VSCommand vsCmd)
        {
            // Both checks use the message "DeriveResultSets" even though this method derives
            // parameters.
            if (vsCmd == null)
                throw new ArgumentException("DeriveResultSets");

            if (vsCmd.DbCommandInst == null)
                throw new ArgumentException("DeriveResultSets");

            IfxCommand cmd = vsCmd.DbCommandInst as IfxCommand;
            // A command that is not an IfxCommand is left unchanged, with no error.
            if (cmd == null)
                return;

            // This asks the server for the parameters, so the command's connection must already be
            // open.
            IfxCommandBuilder.DeriveParameters(cmd);

            return;
            
        }

        /// <summary>
        /// Opens and closes a fresh connection only to confirm it works; all errors are reported
        /// through errorString and a false result instead of being thrown.
        /// </summary>
        public override bool TestConn(string connStr, out string errorString)
        {
            errorString = null;
            bool wasSuccess = false;
            try
            {
                using (IfxConnection testConn = new IfxConnection(connStr))
                {
                    testConn.Open();
                    testConn.Close();
                    wasSuccess = true;
                }
            }
            catch (IfxException ifxExc)
            {
                errorString = ifxExc.Message;
                wasSuccess = false;
            }
            catch (Exception exc)
            {
                errorString = exc.Message;
                wasSuccess = false;
            }
            return wasSuccess;
        }



        public override void SetQuoteIgnore()
        {
            // The same connection pool setting is changed for both calls: 1 here for
            // SetQuoteIgnore, 0 below for SetQuoteInclude.
            IfxConnPool.SetQuoteIgnore(1);
            return;
        }

        public override void SetQuoteInclude()
        {
            IfxConnPool.SetQuoteIgnore(0);
            return;
        }
    }
}
