/*
 * Supplies the Informix-specific parts that the generic VSProvider base class calls into: a
 * validation key, the feature list, type mapping, parameter derivation, data adapters, connection
 * testing and quote handling. CreateConnection opens the given IfxConnection only if it is closed
 * and reads its server type and version. It then asks VSConnectionManager for a matching
 * VSConnection, and closes the connection again only when it opened it. InitializeFeatureList
 * fills the data type tables from every name in the IfxType enum, using ConvertToDbType for each,
 * then lets the base class add its entries and appends a BYTE mapping. The adapter factories all
 * share CreateDataAdapter and differ only in which IfxCommandBuilder commands they attach.
 */
using System;
using System.Data;
using System.Data.Common;
using IBM.Data.Informix;
using Microsoft.VisualStudio;
using System.Diagnostics;

namespace IBM.Data.Tools.Provider.Informix
{
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Extension.Common;

    public class IfxVSCommonProvider3002 : VSProvider
    {
        // ==================================================================================
        // Constructor
        // ==================================================================================
        #region Constructor
        public IfxVSCommonProvider3002() : base()
        {

            // Turn on default Informix provider trace level
            VSTrace.SetTraceLevel(VSComponent.Informix, TraceLevel.Info);
            // Assigned after the base constructor has run, so this literal replaces any value the
            // base constructor set for the same property.
            this.UserIDProperty = "User ID";
        }
        #endregion // Constructor

        // ==================================================================================
        // Public methods
        // ==================================================================================
        #region Public methods

        #region GetValidateKey
        // When VisualStudio IDE loads, it needs to run a validation 
        // so that it will show "Connect New" Drop Menu when it loads.
        // Validation is required to return string value
        public override string GetValidateKey()
        {
            // A fixed literal that depends on no connection or state, so it can be answered before
            // anything is connected.
            return "Informix";
        }
        #endregion GetValidateKey

        #region SignUpFeatureList
        // Provider need to communicate with other components using 
        // Provider Features. First thing we need to do is sign up
        // features list we support (not all features) here.

        public override void SignUpFeatureList()
        {
            // Each entry trace here is paired with the exit trace at the end; FncEntry and
            // FncRetcode share the same numeric id, so the two calls must be changed together.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Informix).TraceInfo);
            VsaiDB2Trace.FncEntry(226);

            // It will invoke VSProvider.cs base class to do the same process,
            // and since override feature, we need to enable some features for Informix here.
            base.SignUpFeatureList();

            // The base list is filled first, so these three settings override whatever the base
            // assigned to the same features instead of being overwritten by it.
            ListOfFeatures.SetFeature(ProviderFeature.SchemaFilter, SupportEnum.Can_Be_Supported);
            ListOfFeatures.SetFeature(ProviderFeature.ConnStrExecuteStatementPanel, SupportEnum.Can_Be_Supported);

            // This is for Use Embedded SQL Client feature
            ListOfFeatures.SetFeature(ProviderFeature.EmbeddedSQLClient, SupportEnum.Can_Be_Supported);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Informix).TraceInfo);
            VsaiDB2Trace.FncRetcode(226, 0);
        }
        #endregion SignUpFeatureList

        #region CreateConnection
        // VSP Framework will invoke this method to instantiate your subclass VSConnection
        public override VSConnection CreateConnection(DbConnection dbConnection)
        {

            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Informix).TraceInfo);
            VsaiDB2Trace.FncEntry(227);

            IfxConnection ifxConnection;
            VSConnection vsConnection;
            // Records whether this method opened the connection, so the finally block closes only
            // a connection it opened and leaves a caller's already-open connection open.
            bool bDBConnOpen = false;
            string serverType, serverVersion;

            // Both argument checks run before the try block, so their ArgumentExceptions reach the
            // caller unwrapped, unlike failures inside the try.
            if (dbConnection == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Informix).TraceError,
                                    "CreateConnection: DbConnection is null");
                VsaiDB2Trace.FncData(227, 1,
                                     "CreateConnection: DbConnection is null");
                throw new ArgumentException("CreateConnection: DbConnection is null");
            }

            // The as cast yields null for any DbConnection that is not an IfxConnection; that case
            // is rejected here because ServerType is only read from the Informix type.
            ifxConnection = dbConnection as IfxConnection;
            if (ifxConnection == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Informix).TraceError,
                                    "CreateConnection: Could not cast DbConnection to IfxConnection");
                VsaiDB2Trace.FncData(227, 2,
                                     "CreateConnection: Could not cast DbConnection to IfxConnection");

                throw new ArgumentException("CreateConnection: Could not cast DbConnection to IfxConnection");
            }

            vsConnection = null;

            try
            {
                // Server type and version are read from an open connection; any state other than
                // Closed is used as it is and not opened again.
                if (dbConnection.State == ConnectionState.Closed)
                {
                    dbConnection.Open();
                    bDBConnOpen = true;
                }

                serverType = ifxConnection.ServerType;
                serverVersion = dbConnection.ServerVersion;
                // Both values must be non-empty; for example, a non-empty type with an empty
                // version throws at the inner else, and an empty type throws at the outer else
                // whatever the version is.
                if (serverType != null && serverType.Length > 0)
                {
                    if (serverVersion != null && serverVersion.Length > 0)
                    {
                        VSTrace.WriteLineIf(
                            VSTrace.GetTraceSwitch(VSComponent.Informix).TraceError, serverVersion);
                        // The manager picks the VSConnection by server type and version, with this
                        // provider and the Informix connection passed along.
                        vsConnection = VSConnectionManager.GetManager().GetConnection(
                            serverType,
                            serverVersion,
                            this,
                            ifxConnection);
                    }
                    else
                    {
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Informix).TraceError,
                                            "Could not get ServerVersion from IfxConnection");
                        VsaiDB2Trace.FncData(227, 4,
                                             "Could not get ServerVersion from IfxConnection");

                        throw new CreateConnectionException("Could not get ServerVersion from IfxConnection");
                    }
                }
                else
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Informix).TraceError,
                                        "Could not get ServerType from IfxConnection");
                    VsaiDB2Trace.FncData(227, 3,
                                         "Could not get ServerType from IfxConnection");

                    throw new CreateConnectionException("Could not get ServerType from IfxConnection");
                }
            }
            catch (Exception e)
            {
                // Every exception from the try block, including the CreateConnectionExceptions
                // thrown above and any failure of Open, is rethrown as a new
                // CreateConnectionException with the original as inner exception, so callers see
                // one exception type.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Informix).TraceError,
                                    "Could not create VSConnection:" + ExtensionName + dbConnection.ToString());
                VsaiDB2Trace.FncData(227, 6, e.StackTrace);

                throw new CreateConnectionException("Could not create VSConnection:" + ExtensionName + dbConnection.ToString(), e);
            }
            finally
            {
                // Runs on success and on failure, after the catch has built its exception, so a
                // connection opened above is closed before the method returns or throws.
                if (bDBConnOpen == true)
                {
                    dbConnection.Close();
                }
            }

            // Covers the case where the manager returned null without throwing; by this point the
            // connection has already been closed.
            if (vsConnection == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Informix).TraceError,
                                    "Could not create VSConnection:" + ExtensionName + dbConnection.ToString());
                throw new CreateConnectionException("Could not create VSConnection:" + ExtensionName + dbConnection.ToString());
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Informix).TraceInfo);
            VsaiDB2Trace.FncRetcode(227, 0);

            return vsConnection;
        }

        // Create VSConnection instance with DbConnection and FilterInfo instances
        // and return it for caller.
        public override VSConnection CreateConnection(DbConnection dbConnection, FilterInfo filterInfo)
        {
            VSConnection vsConn = null;

            try
            {
                // Delegates to the single-argument overload; filterInfo is not used. Any
                // exception, including argument errors, is discarded, so callers get null on
                // failure and must check for it.
                vsConn = CreateConnection(dbConnection);
            }
            catch
            {
            }

            return vsConn;
        }
        #endregion // CreateConnection

        #region InitializeFeatureList
        // These items are initialized when a connection is created or refreshed.
        // They are set once a connection is made because different servers 
        // and even different versions have different features set. 
        protected override void InitializeFeatureList()
        {
            // Supported Informix cols types are in IfxType enum.
            string[] typeNames = Enum.GetNames(Type.GetType("IBM.Data.Informix.IfxType, IBM.Data.Informix, Version=3.0.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208"));
            // Enum.GetNames returns one entry per IfxType member. Each name is marked Supported
            // and given a VSDataTypeInfo whose DbType comes from ConvertToDbType and whose second
            // argument is the name's length; a seven-character name gives 7.
            if (typeNames != null)
            {
                foreach (string sItem in typeNames)
                {
                    ListOfDataTypeFeatures.Add(sItem, SupportEnum.Supported);
                    ListOfDataTypeInfoInst.Add(sItem, new VSDataTypeInfo(ConvertToDbType(sItem), sItem.Length));
                }
            }

            // Invoke VSProvider.InitializeFeatureList() to set up all base type 
            // features and properties, then map the BYTE type to binary.
            base.InitializeFeatureList();
            // Added after the base call, once the base mappings are in place; BYTE maps to
            // DbType.Binary and to a byte array.
            ListOfDatabaseTypeToDbTypeInst.Add("BYTE", DbType.Binary);
            ListOfDatabaseTypeToFWTypeInst.Add("BYTE", "System.Byte[]");
        }
        #endregion InitializeFeatureList

        #region ConvertToDbType
        // Bridge method to convert Informix data type to DbType
        public override DbType ConvertToDbType(string ifxTypeName)
        {
            IfxType ifxType;

            // Null or empty names throw ArgumentException. Enum.Parse is case-sensitive here, so a
            // name that differs only in case, or is not an IfxType member at all, fails and
            // surfaces as VSDataTypeException with the parse error as the inner exception.
            if (ifxTypeName != null && ifxTypeName.Length > 0)
            {
                try
                {
                    Object o = Enum.Parse(typeof(IfxType), ifxTypeName);
                    if (o != null)
                    {
                        ifxType = (IfxType)o;
                    }
                    else
                    {
                        throw new VSDataTypeException("Could not ConvertToIfxType:  " + ifxTypeName);
                    }
                }
                catch (Exception e)
                {
                    // This catch also wraps the VSDataTypeException thrown just above, so the
                    // message carrying the type name ends up as the inner exception.
                    throw new VSDataTypeException("Could not ConvertToIfxType", e);
                }
            }
            else
            {
                throw new ArgumentException("ConvertToDbType");
            }

            // GetDbType is called on the parsed IfxType value to give the generic DbType that the
            // base tables store.
            return ifxType.GetDbType();
        }
        #endregion // ConvertToDbType

        #region DeriveParameters
        // Add input or InOut parameters to VSCommand vsCmd instance
        public override void DeriveParameters(ref VSCommand vsCmd)
        {
            IfxCommand command;

            // Validate VSCommand vsCmd instance
            if (vsCmd != null)
            {
                // A null vsCmd or a null inner command throws; a non-null inner command of another
                // type passes through without deriving anything and without any error.
                if (vsCmd.DbCommandInst != null)
                {
                    command = vsCmd.DbCommandInst as IfxCommand;
                    if (command != null)
                    {
                        // Fills the command's parameter collection in place, which is why vsCmd
                        // itself is never replaced even though it is passed by ref.
                        IfxCommandBuilder.DeriveParameters(command);
                    }
                }
                else
                {
                    throw new ArgumentException("DeriveResultSets");
                }
            }
            else
            {
                throw new ArgumentException("DeriveResultSets");
            }
        }
        #endregion // DeriveParameters

        #region CreateDataAdapter

        // Creates new VSDataAdapter and associated IfxDataAdapter that is 
        // NOT initialized with any commands.
        public override VSDataAdapter CreateDataAdapter(VSCommand vsSelectCommand)
        {
            // The select command's inner DbCommand is cast directly, so a command that is not an
            // IfxCommand throws InvalidCastException; insert, update and delete commands stay
            // unset.
            DbDataAdapter dataAdapter = new IfxDataAdapter((IfxCommand)vsSelectCommand.DbCommandInst);
            return new VSDataAdapter(dataAdapter, this);
        }

        public override VSDataAdapter CreateDASetAllCommands(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand != null)
            {
                VSDataAdapter vsAdapter = CreateDataAdapter(vsSelectCommand);
                // The builder is bound to the adapter, whose select command is the basis for the
                // generated statements; each method below repeats this pattern for a single
                // command.
                IfxCommandBuilder ifxCmdBuilder = new IfxCommandBuilder((IfxDataAdapter)vsAdapter.DbDataAdapterInst);

                // All three generated commands are attached, so the adapter can push every kind of
                // row change back through Update.
                vsAdapter.DbDataAdapterInst.UpdateCommand = ifxCmdBuilder.GetUpdateCommand();
                vsAdapter.DbDataAdapterInst.InsertCommand = ifxCmdBuilder.GetInsertCommand();
                vsAdapter.DbDataAdapterInst.DeleteCommand = ifxCmdBuilder.GetDeleteCommand();

                return vsAdapter;
            }
            else
            {
                throw new ArgumentException("CreateDASetAllCommands");
            }
        }

        /// <summary>
        /// Same construction as CreateDASetAllCommands, but only the insert command is set; update
        /// and delete remain unset on the adapter.
        /// </summary>
        public override VSDataAdapter CreateDASetInsertCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand != null)
            {
                VSDataAdapter vsAdapter = CreateDataAdapter(vsSelectCommand);
                IfxCommandBuilder ifxCmdBuilder = new IfxCommandBuilder((IfxDataAdapter)vsAdapter.DbDataAdapterInst);

                vsAdapter.DbDataAdapterInst.InsertCommand = ifxCmdBuilder.GetInsertCommand();

                return vsAdapter;
            }
            else
            {
                throw new ArgumentException("CreateDASetInsertCommand");
            }
        }

        /// <summary>
        /// Same construction, with only the delete command set on the adapter.
        /// </summary>
        public override VSDataAdapter CreateDASetDeleteCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand != null)
            {
                VSDataAdapter vsAdapter = CreateDataAdapter(vsSelectCommand);
                IfxCommandBuilder ifxCmdBuilder = new IfxCommandBuilder((IfxDataAdapter)vsAdapter.DbDataAdapterInst);

                vsAdapter.DbDataAdapterInst.DeleteCommand = ifxCmdBuilder.GetDeleteCommand();

                return vsAdapter;
            }
            else
            {
                throw new ArgumentException("CreateDASetDeleteCommand");
            }
        }

        /// <summary>
        /// Same construction, with only the update command set on the adapter.
        /// </summary>
        public override VSDataAdapter CreateDASetUpdateCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand != null)
            {
                VSDataAdapter vsAdapter = CreateDataAdapter(vsSelectCommand);
                IfxCommandBuilder ifxCmdBuilder = new IfxCommandBuilder((IfxDataAdapter)vsAdapter.DbDataAdapterInst);

                vsAdapter.DbDataAdapterInst.UpdateCommand = ifxCmdBuilder.GetUpdateCommand();

                return vsAdapter;
            }
            else
            {
                throw new ArgumentException("CreateDASetUpdateCommand");
            }
        }
        #endregion // CreateDataAdapter

        #region TestConn

        /// <summary>
        /// Opens a short-lived connection from connStr to find out whether it can connect; the
        /// using block disposes it whether or not Open succeeds.
        /// </summary>
        public override bool TestConn(string connStr, out string errorString)
        {
            errorString = null;
            bool bRc = false;

            try
            {
                using (IfxConnection testConn = new IfxConnection(connStr))
                {
                    testConn.Open();
                    bRc = true;
                }
            }
            catch (IfxException ie)
            {
                // Both catches give the same outcome: Informix errors are caught here, any other
                // exception below, and in either case the message is returned through errorString
                // instead of being thrown.
                errorString = ie.Message;
                bRc = false;
            }
            catch (Exception e)
            {
                errorString = e.Message;
                bRc = false;
            }

            // True only when Open returned without throwing; errorString stays null in that case.
            return bRc;
        }

        #endregion // TestConn

        #region SetQuoteIgnore/Include
        public override void SetQuoteIgnore()
        {
            // Passes 1 to the pool-level setting; SetQuoteInclude passes 0 to the same call, so
            // the two methods differ only in that argument.
            IfxConnPool.SetQuoteIgnore(1);
        }

        public override void SetQuoteInclude()
        {
            IfxConnPool.SetQuoteIgnore(0);
        }
        #endregion // SetQuoteInclude/Include

        #endregion // Public methods
    }
}
