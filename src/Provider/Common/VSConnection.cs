using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.WebService.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Base of the connections a provider hands to the IDE. A server-specific subclass fills the
    /// object providers in InitializeConnection and edits the feature and data type tables that
    /// SignUpFeatureList builds.
    /// </summary>
    public class VSConnection
    {
        // The DB2-family data types a connection starts from.
        private static readonly string[] baseDataTypes =
        {
            VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_SMALLINIT,
            VSDataType.SQL_TYPE_DECIMAL, VSDataType.SQL_TYPE_DECFLOAT, VSDataType.SQL_TYPE_DOUBLE,
            VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_VARCHAR,
            VSDataType.SQL_TYPE_CHAR_VARYING, VSDataType.SQL_TYPE_CHAR2_VARYING, VSDataType.SQL_TYPE_LONGVARCHAR,
            VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC,
            VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DATE,
            VSDataType.SQL_TYPE_TIME, VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.SQL_TYPE_BINARY,
            VSDataType.SQL_TYPE_VARBINARY, VSDataType.SQL_TYPE_LONGVARBINARY, VSDataType.SQL_TYPE_BLOB,
            VSDataType.SQL_TYPE_ROWID, VSDataType.SQL_TYPE_DATALINK
        };

        private static readonly string[] baseTypesWithPredefinedSize =
        {
            VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_INTEGER, VSDataType.SQL_TYPE_SMALLINIT,
            VSDataType.SQL_TYPE_DOUBLE, VSDataType.SQL_TYPE_REAL, VSDataType.SQL_TYPE_DATE,
            VSDataType.SQL_TYPE_TIME, VSDataType.SQL_TYPE_TIMESTAMP
        };

        private static readonly string[] baseTypesThatCannotBeSetAsPKey =
        {
            VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_DBCLOB,
            VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARGRAPHIC,
            VSDataType.SQL_TYPE_LONGVARBINARY, VSDataType.SQL_TYPE_DATALINK
        };

        // Connections registered by AddConnection, under their unique names.
        private static readonly Dictionary<string, VSConnection> connectionCache = new Dictionary<string, VSConnection>();

        private readonly VSFeatureList listOfFeatures = new VSFeatureList();
        private readonly Dictionary<string, SupportEnum> listOfDataTypeFeatures = new Dictionary<string, SupportEnum>();
        private readonly List<string> dataTypesWithPredefinedSize = new List<string>();
        private readonly List<string> dataTypesThatCannotBeSetAsPKey = new List<string>();

        #region object providers
        protected VSObjectProvider tablesFolderProvider;
        protected VSObjectProvider viewsFolderProvider;
        protected VSFunc funcFolderProvider;
        protected VSProc procFolderProvider;
        protected VSIndex indexObjectProvider;
        protected VSObjectProvider primaryKeysObjectProvider;
        protected VSObjectProvider uniqueKeysObjectProvider;
        protected VSObjectProvider foreignKeysObjectProvider;
        protected VSObjectProvider constraintsObjectProvider;
        protected VSObjectProvider triggerObjectProvider;
        protected VSObjectProvider schemaObjectProvider;
        protected VSObjectProvider tablespaceObjectProvider;
        protected VSObjectProvider privilegeUserObjectProvider;
        protected VSObjectProvider privilegeGroupObjectProvider;
        protected VSObjectProvider privilegeTableObjectProvider;
        protected VSObjectProvider privilegeViewObjectProvider;
        protected VSObjectProvider privilegeRoutineObjectProvider;
        #endregion

        public VSConnection()
        {
        }

        #region object providers, as the host reaches them
        public VSObjectProvider TablesFolderProvider { get { return tablesFolderProvider; } }
        public VSObjectProvider ViewsFolderProvider { get { return viewsFolderProvider; } }
        public VSFunc FuncFolderProvider { get { return funcFolderProvider; } }
        public VSProc ProcFolderProvider { get { return procFolderProvider; } }
        public VSIndex IndexObjectProvider { get { return indexObjectProvider; } }
        public VSObjectProvider PrimaryKeysObjectProvider { get { return primaryKeysObjectProvider; } }
        public VSObjectProvider UniqueKeysObjectProvider { get { return uniqueKeysObjectProvider; } }
        public VSObjectProvider ForeignKeysObjectProvider { get { return foreignKeysObjectProvider; } }
        public VSObjectProvider ConstraintsObjectProvider { get { return constraintsObjectProvider; } }
        public VSObjectProvider TriggerObjectProvider { get { return triggerObjectProvider; } }
        public VSObjectProvider SchemaObjectProvider { get { return schemaObjectProvider; } }
        public VSObjectProvider TablespaceObjectProvider { get { return tablespaceObjectProvider; } }
        public VSObjectProvider PrivilegeUserObjectProvider { get { return privilegeUserObjectProvider; } }
        public VSObjectProvider PrivilegeGroupObjectProvider { get { return privilegeGroupObjectProvider; } }
        public VSObjectProvider PrivilegeTableObjectProvider { get { return privilegeTableObjectProvider; } }
        public VSObjectProvider PrivilegeViewObjectProvider { get { return privilegeViewObjectProvider; } }
        public VSObjectProvider PrivilegeRoutineObjectProvider { get { return privilegeRoutineObjectProvider; } }
        #endregion

        /// <summary>The provider's connection this VSConnection works on.</summary>
        public DbConnection DbConnectionInst { get; private set; }

        /// <summary>The user the connection is made as.</summary>
        public string DefaultUserID { get; set; }

        /// <summary>The connection's data type helper.</summary>
        public VSDataType VsDataTypeInst { get; set; }

        /// <summary>The connection's settings for the data model.</summary>
        public DataConn DataConn { get; set; }

        /// <summary>The connection's web service generator.</summary>
        public MSWebService MSWebServiceProvider { get; set; }

        /// <summary>The object filter given when the connection was registered by AddConnection.</summary>
        public FilterInfo Filter { get; private set; }

        /// <summary>Connection features the IDE asks about.</summary>
        public VSFeatureList ListOfFeatures
        {
            get { return listOfFeatures; }
        }

        /// <summary>The server's data types and how far each is supported.</summary>
        public Dictionary<string, SupportEnum> ListOfDataTypeFeatures
        {
            get { return listOfDataTypeFeatures; }
        }

        /// <summary>Data types whose size is fixed by the type.</summary>
        public List<string> DataTypesWithPredefinedSize
        {
            get { return dataTypesWithPredefinedSize; }
        }

        /// <summary>Data types a primary key column may not have.</summary>
        public List<string> DataTypesThatCannotBeSetAsPKey
        {
            get { return dataTypesThatCannotBeSetAsPKey; }
        }

        /// <summary>
        /// A command with the given text on this connection.
        /// </summary>
        public VSCommand CreateCommand(string commandText, CommandType commandType)
        {
            DbCommand command = DbConnectionInst.CreateCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            return new VSCommand(command);
        }

        /// <summary>
        /// Called by the connection manager directly after construction: keeps the DbConnection and
        /// takes the default user from the connection string key the provider names.
        /// </summary>
        public virtual void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            DbConnectionInst = dbConnection;
            if (vsProvider != null && vsProvider.UserIDProperty != null && dbConnection != null)
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = dbConnection.ConnectionString;
                object user;
                if (builder.TryGetValue(vsProvider.UserIDProperty, out user))
                    DefaultUserID = user as string;
            }
        }

        /// <summary>
        /// The root object's properties; a server-specific connection supplies them.
        /// </summary>
        public virtual DataReader GetDataReaderDbObject()
        {
            return null;
        }

        /// <summary>
        /// Registers the connection in the connection cache with the given filter and returns its
        /// unique name: user@server:database, numbered when that name is taken by another
        /// connection. A connection registered again keeps its name.
        /// </summary>
        public virtual string AddConnection(FilterInfo filterInfo)
        {
            lock (connectionCache)
            {
                Filter = filterInfo;
                foreach (KeyValuePair<string, VSConnection> entry in connectionCache)
                {
                    if (entry.Value == this)
                        return entry.Key;
                }

                string name = DefaultUserID + "@" + DbConnectionInst.DataSource + ":" + DbConnectionInst.Database;
                string uniqueName = name;
                for (int i = 2; connectionCache.ContainsKey(uniqueName); i++)
                    uniqueName = name + " (" + i + ")";
                connectionCache.Add(uniqueName, this);
                return uniqueName;
            }
        }

        /// <summary>
        /// Signs up the default connection features, then builds the data type tables afresh
        /// through InitializeFeatureList. The connection manager calls it once the connection is
        /// initialized.
        /// </summary>
        public virtual void SignUpFeatureList()
        {
            listOfFeatures.Clear();
            listOfFeatures.SetFeature(ProviderFeature.Server, SupportEnum.FULLSUPPORT);
            listOfFeatures.SetFeature(ProviderFeature.Schemas, SupportEnum.FULLSUPPORT);
            listOfFeatures.SetFeature(ProviderFeature.Table, SupportEnum.FULLSUPPORT);
            listOfFeatures.SetFeature(ProviderFeature.View, SupportEnum.FULLSUPPORT);
            listOfFeatures.SetFeature(ProviderFeature.Index, SupportEnum.FULLSUPPORT);
            listOfFeatures.SetFeature(ProviderFeature.Trigger, SupportEnum.FULLSUPPORT);
            listOfFeatures.SetFeature(ProviderFeature.Procedure, SupportEnum.FULLSUPPORT);
            listOfFeatures.SetFeature(ProviderFeature.StoredProcedure, SupportEnum.FULLSUPPORT);
            listOfFeatures.SetFeature(ProviderFeature.Functions, SupportEnum.FULLSUPPORT);
            listOfFeatures.SetFeature(ProviderFeature.RunSQLStmt, SupportEnum.FULLSUPPORT);
            listOfFeatures.SetFeature(ProviderFeature.ProceduresWithResultsets, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.DBRoutine, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.UDTObjectType, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.Tablespace, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.TablespaceData, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.TablespaceCreate, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.IdentityStartWith, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.WithGrant, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.ColumnRename, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.SupportsTypeMethods, SupportEnum.Supported);
            listOfFeatures.SetFeature(ProviderFeature.SupportsCreateModifyTypeMappings, SupportEnum.Supported);

            listOfDataTypeFeatures.Clear();
            dataTypesWithPredefinedSize.Clear();
            dataTypesThatCannotBeSetAsPKey.Clear();
            InitializeFeatureList();
        }

        /// <summary>
        /// Fills the data type tables with the DB2-family types; a server-specific connection
        /// edits the result.
        /// </summary>
        protected virtual void InitializeFeatureList()
        {
            foreach (string type in baseDataTypes)
                listOfDataTypeFeatures[type] = SupportEnum.FULLSUPPORT;
            dataTypesWithPredefinedSize.AddRange(baseTypesWithPredefinedSize);
            dataTypesThatCannotBeSetAsPKey.AddRange(baseTypesThatCannotBeSetAsPKey);
        }

        /// <summary>
        /// The DbType for a server type name; outObj when the name is not known.
        /// </summary>
        public virtual object GetProviderDBType(object outObj, string strTypeName)
        {
            return outObj;
        }

        /// <summary>
        /// The .NET framework type for a server type name; outObj when the name is not known.
        /// </summary>
        public virtual object GetFrameworkType(object outObj, string strTypeName)
        {
            return outObj;
        }

        /// <summary>
        /// The converter between object identifiers and their text.
        /// </summary>
        public virtual AdoDotNetObjectIdentifierConverter GetObjectIdentifierConvertor(DataConnection connection)
        {
            return new AdoDotNetObjectIdentifierConverter(connection);
        }

        /// <summary>
        /// The type a parameter's value is cast to when it is shown as a string.
        /// </summary>
        public virtual string GetCastAsStringForType(VSParameter parm)
        {
            return "VARCHAR(254)";
        }

        /// <summary>
        /// How identifiers of this server are formatted.
        /// </summary>
        public virtual FormatFlags GetFormatFlags()
        {
            return FormatFlags.IDENTIFIER;
        }

        /// <summary>
        /// Which keyword list the SQL editor uses for this server.
        /// </summary>
        public virtual int GetKeywordListID()
        {
            return 0;
        }

        /// <summary>
        /// Whether GenerateScript has a template for the script type.
        /// </summary>
        public virtual bool SupportsScriptType(string scriptType)
        {
            return false;
        }

        /// <summary>
        /// The template for a script type; null for a type with no template.
        /// </summary>
        public virtual string GenerateScript(string scriptType)
        {
            return null;
        }

        /// <summary>
        /// The builder of the debugger's commands; null where the server has no debugger.
        /// </summary>
        public virtual DebuggerCommandBuilder GetDebuggerCommandBuilder()
        {
            return null;
        }
    }
}
