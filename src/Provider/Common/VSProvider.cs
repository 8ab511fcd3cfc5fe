using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Base of the database providers the IDE creates. A provider signs up its feature and data
    /// type tables once after it is created, makes VSConnections for the IDE's DbConnections and
    /// makes data adapters and parameters for its commands.
    /// </summary>
    public class VSProvider
    {
        // The DB2-family data types every provider starts from: name, DbType, framework type.
        private static readonly object[][] baseDataTypes =
        {
            new object[] { VSDataType.SQL_TYPE_BIGINT, DbType.Int64, "System.Int64" },
            new object[] { VSDataType.SQL_TYPE_INTEGER, DbType.Int32, "System.Int32" },
            new object[] { VSDataType.SQL_TYPE_SMALLINIT, DbType.Int16, "System.Int16" },
            new object[] { VSDataType.SQL_TYPE_DECIMAL, DbType.Decimal, "System.Decimal" },
            new object[] { VSDataType.SQL_TYPE_DECFLOAT, DbType.Decimal, "System.Decimal" },
            new object[] { VSDataType.SQL_TYPE_DOUBLE, DbType.Double, "System.Double" },
            new object[] { VSDataType.SQL_TYPE_REAL, DbType.Single, "System.Single" },
            new object[] { VSDataType.SQL_TYPE_CHARACTER, DbType.StringFixedLength, "System.String" },
            new object[] { VSDataType.SQL_TYPE_VARCHAR, DbType.String, "System.String" },
            new object[] { VSDataType.SQL_TYPE_CHAR_VARYING, DbType.String, "System.String" },
            new object[] { VSDataType.SQL_TYPE_CHAR2_VARYING, DbType.String, "System.String" },
            new object[] { VSDataType.SQL_TYPE_LONGVARCHAR, DbType.String, "System.String" },
            new object[] { VSDataType.SQL_TYPE_CLOB, DbType.String, "System.String" },
            new object[] { VSDataType.SQL_TYPE_GRAPHIC, DbType.StringFixedLength, "System.String" },
            new object[] { VSDataType.SQL_TYPE_VARGRAPHIC, DbType.String, "System.String" },
            new object[] { VSDataType.SQL_TYPE_LONGVARGRAPHIC, DbType.String, "System.String" },
            new object[] { VSDataType.SQL_TYPE_DBCLOB, DbType.String, "System.String" },
            new object[] { VSDataType.SQL_TYPE_DATE, DbType.Date, "System.DateTime" },
            new object[] { VSDataType.SQL_TYPE_TIME, DbType.Time, "System.TimeSpan" },
            new object[] { VSDataType.SQL_TYPE_TIMESTAMP, DbType.DateTime, "System.DateTime" },
            new object[] { VSDataType.SQL_TYPE_BINARY, DbType.Binary, "System.Byte[]" },
            new object[] { VSDataType.SQL_TYPE_VARBINARY, DbType.Binary, "System.Byte[]" },
            new object[] { VSDataType.SQL_TYPE_LONGVARBINARY, DbType.Binary, "System.Byte[]" },
            new object[] { VSDataType.SQL_TYPE_BLOB, DbType.Binary, "System.Byte[]" },
            new object[] { VSDataType.SQL_TYPE_ROWID, DbType.Binary, "System.Byte[]" },
            new object[] { VSDataType.SQL_TYPE_DATALINK, DbType.String, "System.String" },
        };

        private readonly VSFeatureList listOfFeatures = new VSFeatureList();
        private readonly Dictionary<string, SupportEnum> listOfDataTypeFeatures = new Dictionary<string, SupportEnum>();
        private readonly Dictionary<string, VSDataTypeInfo> listOfDataTypeInfo = new Dictionary<string, VSDataTypeInfo>();
        private readonly Dictionary<string, DbType> databaseTypeToDbType = new Dictionary<string, DbType>();
        private readonly Dictionary<string, string> databaseTypeToFWType = new Dictionary<string, string>();

        public VSProvider()
        {
        }

        /// <summary>
        /// The connection-string key that holds the user name; a new connection takes its
        /// DefaultUserID from it.
        /// </summary>
        public string UserIDProperty { get; set; }

        /// <summary>
        /// Name of the provider extension, used in messages.
        /// </summary>
        public string ExtensionName
        {
            get { return GetType().Name; }
        }

        /// <summary>Provider features the IDE asks about.</summary>
        public VSFeatureList ListOfFeatures
        {
            get { return listOfFeatures; }
        }

        /// <summary>The provider's data types and how far each is supported.</summary>
        public Dictionary<string, SupportEnum> ListOfDataTypeFeatures
        {
            get { return listOfDataTypeFeatures; }
        }

        /// <summary>The provider's data types with their DbType and size.</summary>
        public Dictionary<string, VSDataTypeInfo> ListOfDataTypeInfoInst
        {
            get { return listOfDataTypeInfo; }
        }

        /// <summary>Database type name to DbType.</summary>
        public Dictionary<string, DbType> ListOfDatabaseTypeToDbTypeInst
        {
            get { return databaseTypeToDbType; }
        }

        /// <summary>Database type name to the name of its .NET framework type.</summary>
        public Dictionary<string, string> ListOfDatabaseTypeToFWTypeInst
        {
            get { return databaseTypeToFWType; }
        }

        /// <summary>
        /// The key the IDE compares when it validates the provider at load time.
        /// </summary>
        public virtual string GetValidateKey()
        {
            return ExtensionName;
        }

        /// <summary>
        /// Signs up the default provider features, then builds the data type tables afresh through
        /// InitializeFeatureList. The IDE calls it once after creating the provider.
        /// </summary>
        public virtual void SignUpFeatureList()
        {
            listOfFeatures.Clear();
            listOfFeatures.SetFeature(ProviderFeature.ConnectionLogText, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.ConnectionChecksServerVersion, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.ObjectTracking, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.SchemaFilter, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.ConnStrExecuteStatementPanel, SupportEnum.NotSupported);
            listOfFeatures.SetFeature(ProviderFeature.EmbeddedSQLClient, SupportEnum.NotSupported);

            listOfDataTypeFeatures.Clear();
            listOfDataTypeInfo.Clear();
            databaseTypeToDbType.Clear();
            databaseTypeToFWType.Clear();
            InitializeFeatureList();
        }

        /// <summary>
        /// Fills the database-type maps with the DB2-family types. Providers add their own types
        /// around this call.
        /// </summary>
        protected virtual void InitializeFeatureList()
        {
            foreach (object[] type in baseDataTypes)
            {
                string name = (string)type[0];
                databaseTypeToDbType[name] = (DbType)type[1];
                databaseTypeToFWType[name] = (string)type[2];
            }
        }

        /// <summary>
        /// Creates the VSConnection for a DbConnection of this provider.
        /// </summary>
        public virtual VSConnection CreateConnection(DbConnection dbConnection)
        {
            throw new NotSupportedException("CreateConnection: " + ExtensionName);
        }

        /// <summary>
        /// Creates the VSConnection for a DbConnection of this provider with a filter.
        /// </summary>
        public virtual VSConnection CreateConnection(DbConnection dbConnection, FilterInfo filterInfo)
        {
            return CreateConnection(dbConnection);
        }

        /// <summary>
        /// The DbType of a database type name, from ListOfDatabaseTypeToDbTypeInst.
        /// </summary>
        public virtual DbType ConvertToDbType(string typeName)
        {
            DbType dbType;
            if (typeName == null || !databaseTypeToDbType.TryGetValue(typeName, out dbType))
                throw new VSDataTypeException("Could not ConvertToDbType: " + typeName);
            return dbType;
        }

        public virtual VSDataAdapter CreateDataAdapter(VSCommand vsSelectCommand)
        {
            throw new NotSupportedException("CreateDataAdapter: " + ExtensionName);
        }

        public virtual VSDataAdapter CreateDASetAllCommands(VSCommand vsSelectCommand)
        {
            throw new NotSupportedException("CreateDASetAllCommands: " + ExtensionName);
        }

        public virtual VSDataAdapter CreateDASetInsertCommand(VSCommand vsSelectCommand)
        {
            throw new NotSupportedException("CreateDASetInsertCommand: " + ExtensionName);
        }

        public virtual VSDataAdapter CreateDASetDeleteCommand(VSCommand vsSelectCommand)
        {
            throw new NotSupportedException("CreateDASetDeleteCommand: " + ExtensionName);
        }

        public virtual VSDataAdapter CreateDASetUpdateCommand(VSCommand vsSelectCommand)
        {
            throw new NotSupportedException("CreateDASetUpdateCommand: " + ExtensionName);
        }

        public virtual void DeriveParameters(ref VSCommand vsCmd)
        {
            throw new NotSupportedException("DeriveParameters: " + ExtensionName);
        }

        public virtual bool TestConn(string connStr, out string errorString)
        {
            throw new NotSupportedException("TestConn: " + ExtensionName);
        }

        public virtual void SetQuoteIgnore()
        {
            throw new NotSupportedException("SetQuoteIgnore: " + ExtensionName);
        }

        public virtual void SetQuoteInclude()
        {
            throw new NotSupportedException("SetQuoteInclude: " + ExtensionName);
        }
    }
}
