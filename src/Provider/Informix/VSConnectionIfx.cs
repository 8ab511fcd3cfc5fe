/*
 * Sets up and describes an Informix connection for the Visual Studio data tools provider.
 * InitializeConnection runs the base setup, reads the user id from the IfxConnection, and builds
 * one Informix object provider per kind of database object, each bound to this connection.
 * SignUpFeatureList and InitializeFeatureList run their base versions and then change which
 * features and data types are reported as supported. GetProviderDBType and GetFrameworkType
 * translate Informix type names into DbType values and .NET types. The script methods hand out
 * Informix template text from the resources for the script kinds they recognise and pass all other
 * kinds to the base class.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.IBMObjects;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.DB2.Informix2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.WebService.Common;
using IBM.Data.Tools.WebService.Informix;

using IBM.Data.Informix;


namespace IBM.Data.Tools.Provider.Informix
{
  /// <summary>
  /// Derives from VSConnection and works through inherited state: DbConnectionInst, DefaultUserID,
  /// the object provider fields, VsDataTypeInst and the feature lists. Methods that read that state
  /// depend on InitializeConnection having filled it in.
  /// </summary>
  public class VSConnectionIfx : VSConnection
  {
    #region constructors

    /// <summary>
    /// Creates an instance of VSConnection Object - empty constructor
    /// Used for localized string testing
    /// </summary>
    public VSConnectionIfx()
      : base()
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Implementation Specific things should be taken care in this function.
    /// This method is supposed to be called directly after Constructor of VSConnection
    /// by VSProvider
    /// </summary>
    ///<param name="vsProvider"></param>
    ///<param name="dbConnection"></param>
    public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
    {
      // Tracing uses the same number, 222, at entry and in FncRetcode on exit, so the two records
      // can be matched. The exit calls run only when the method returns normally.
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderMethod).TraceInfo);
      VsaiDB2Trace.FncEntry(222);
      // The base call runs first, and DbConnectionInst is read only after it. The cast below is a
      // direct cast, so a connection that is not an IfxConnection throws InvalidCastException
      // instead of being skipped.
      base.InitializeConnection(vsProvider, dbConnection);
      if (DbConnectionInst != null)
      {
        DefaultUserID = ((IfxConnection) DbConnectionInst).UserId;
      }

      #region Provider Specific Child Object Creations

      // Each object provider receives this connection. VsDataTypeInst, assigned among them, is the
      // instance GetCastAsStringForType uses to map parameter types to type names.
      this.tablesFolderProvider = new TableIfx(this);
      this.viewsFolderProvider = new ViewIfx(this);
      this.funcFolderProvider = new FunctionIfx(this);
      this.procFolderProvider = new ProcedureIfx(this);
      this.indexObjectProvider = new IndexIfx(this);
      this.primaryKeysObjectProvider = new PrimaryKeyIfx(this);
      this.uniqueKeysObjectProvider = new UniqueKeyIfx(this);
      this.foreignKeysObjectProvider = new ForeignKeyIfx(this);
      this.constraintsObjectProvider = new VSConstraintIfx(this);
      this.VsDataTypeInst = new VSDataTypeIfx(this);
      this.triggerObjectProvider = new TriggerIfx(this);
      this.schemaObjectProvider = new SchemaIfx(this);
      this.tablespaceObjectProvider = new TablespaceIfx(this);
      this.privilegeUserObjectProvider = new PrivilegeUserIfx(this);
      this.privilegeGroupObjectProvider = new PrivilegeGroupIfx(this);
      this.privilegeTableObjectProvider = new PrivilegeTableIfx(this);
      this.privilegeViewObjectProvider = new PrivilegeViewIfx(this);
      this.privilegeRoutineObjectProvider = new PrivilegeRoutineIfx(this);
      this.MSWebServiceProvider = new InformixWebService(this);
      // dbConnection has to be non-null at this point, because its DataSource and ServerVersion
      // are read here without the null check that guards DbConnectionInst above.
      this.DataConn = new DataConnIfx(this, dbConnection.DataSource, dbConnection.ServerVersion);


      #endregion
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderMethod).TraceInfo);
      VsaiDB2Trace.FncRetcode(222, 0);
    }

    /// <summary>
    /// Return Provider Specific Information
    /// </summary>
    /// <returns>return information based on provider class</returns>
    public override DataReader GetDataReaderDbObject()
    {
      DataReader dataRdr = null;

      // The 'as' cast turns a missing connection and a non-Informix connection into the same null,
      // which leads to the exception below.
      IfxConnection ifxConn = this.DbConnectionInst as IfxConnection;
      if (ifxConn == null)
      {
        throw new VSConnectionException("VSConnectionIfx:  GetDataReaderDbObject: DbConnectionInst is null");
      }

      try
      {
        // Builds a table with one row and four string columns describing the connection, which is
        // then exposed through a reader. User comes from DefaultUserID, so it is empty unless
        // InitializeConnection found a connection.
        DataTable table = new DataTable("RootTable");
        DataColumnCollection columns = table.Columns;
        columns.Add(new DataColumn("User", typeof(string)));
        columns.Add(new DataColumn("Database", typeof(string)));
        columns.Add(new DataColumn("ServerType", typeof(string)));
        columns.Add(new DataColumn("ServerVersion", typeof(string)));

        DataRow row = table.NewRow();

        row["User"] = this.DefaultUserID;
        row["Database"] = ifxConn.Database;
        row["ServerType"] = ifxConn.ServerType;
        row["ServerVersion"] = ifxConn.ServerVersion;

        table.Rows.Add(row);
        // AcceptChanges marks the new row as Unchanged, so the reader sees it as committed data
        // rather than a pending insert.
        row.AcceptChanges();

        dataRdr = new AdoDotNetDataTableReader(table);
      }
      catch (Exception ex)
      {
        // Every failure while the table is being built is rethrown as VSConnectionException. The
        // original exception's text is appended directly to the message without a separator, and
        // it is not kept as an inner exception.
        throw new VSConnectionException("Could not initialize connection name" + ex);
      }

      if (dataRdr == null)
      {
        throw new VSConnectionException("Could not initialize connection name");
      }

      return dataRdr;
    }

    public override string AddConnection(FilterInfo filterInfo)
    {
      // A null filter is rejected before the base class sees it.
      if (filterInfo == null)
      {
        throw new System.ArgumentException("AddConnection");
      }

      string uniqueConnName;

      try
      {
        // Base failures are wrapped and the original exception is kept as the inner exception,
        // unlike in GetDataReaderDbObject.
        uniqueConnName = base.AddConnection(filterInfo);
      }
      catch (Exception ex)
      {
        throw new VSConnectionException("Could not add connection to VSCache", ex);
      }

      //if null then may be some problem in adding to the connection.
      if ((uniqueConnName == null) || (uniqueConnName.Length == 0))
      {
        // An empty name is treated as a failure in the same way as null, so a successful return is
        // always a non-empty name.
        throw new VSConnectionException("Could not add connection to VSCache");
      }

      return uniqueConnName;
    }


    /// <summary>
    /// Providers Connection Object would overide this and remove the Node that needs 
    /// to be supported by the Provider.
    /// This function has to set listOfFeatures with details
    /// </summary>
    public override void SignUpFeatureList()
    {
      #region NOT SUPPORTED
      // The base defaults are set first, and the calls below then apply Informix values on top of
      // them. Functions, Index, ColumnRename and Server are set to INFORMATIONAL; the other
      // features in this block are set to FULLSUPPORT.
      base.SignUpFeatureList();
      this.ListOfFeatures.SetFeature(ProviderFeature.View, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.Trigger, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.ProceduresWithResultsets, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.StoredProcedure, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.Procedure, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.TablespaceData, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.Tablespace, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.UDTObjectType, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.DBRoutine, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.Functions, SupportEnum.INFORMATIONAL);
      this.ListOfFeatures.SetFeature(ProviderFeature.Schemas, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.IdentityStartWith, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.WithGrant, SupportEnum.FULLSUPPORT);
      this.ListOfFeatures.SetFeature(ProviderFeature.Index, SupportEnum.INFORMATIONAL);
      this.ListOfFeatures.SetFeature(ProviderFeature.ColumnRename, SupportEnum.INFORMATIONAL);
      this.ListOfFeatures.SetFeature(ProviderFeature.Server, SupportEnum.INFORMATIONAL);
      this.ListOfFeatures.SetFeature(ProviderFeature.TablespaceCreate, SupportEnum.FULLSUPPORT);
      #endregion END NOT SUPPORTED

      #region SUPPORTED
      // RunSQLStmt is set to INFORMATIONAL and Table to FULLSUPPORT.
      this.ListOfFeatures.SetFeature(ProviderFeature.RunSQLStmt, SupportEnum.INFORMATIONAL);
      this.ListOfFeatures.SetFeature(ProviderFeature.Table, SupportEnum.FULLSUPPORT);
      #endregion END SUPPORTED
    }

    protected override void InitializeFeatureList()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderProp).TraceInfo);
      VsaiDB2Trace.FncEntry(223);
      // The base call fills ListOfDataTypeFeatures and the related lists first. The code below
      // removes types from that result and then adds Informix-only types.
      base.InitializeFeatureList();

      // Every step below runs inside a catch that swallows all exceptions. A failure at any step
      // silently skips all later steps, while the exit trace after the block still runs.
      try
      {
        #region ListOfDataTypeFeatures Initiation
        // NOT SUPPORTED DATATYPES

        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_DBCLOB);
        // Entries are removed both through VSDataType constants and through literal type names.
        // The list ends up without these types whether or not the base added them.
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_CHAR_VARYING);
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_CHAR2_VARYING);
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARCHAR);
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_GRAPHIC);
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARGRAPHIC);
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARGRAPHIC);

        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_TIME);
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_TIMESTAMP);
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_REAL);
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_ROWID);
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARY);
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARBINARY);
        this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_DATALINK);
		this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_DECFLOAT);
		this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARBINARY);
		this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARCHAR);
		this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARGRAPHIC);
		this.ListOfDataTypeFeatures.Remove("REAL370");
		this.ListOfDataTypeFeatures.Remove("DECIMALFLOAT");
		this.ListOfDataTypeFeatures.Remove("LONGVARGRAPHIC");
		this.ListOfDataTypeFeatures.Remove("LONGVARCHAR");
		this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BIGINT);
		this.ListOfDataTypeFeatures.Remove("XML");
		this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_DOUBLE);
		this.ListOfDataTypeFeatures.Remove("CHAR1");
		this.ListOfDataTypeFeatures.Remove("INTERVALDAYFRACTION");
		this.ListOfDataTypeFeatures.Remove("INTERVALYEARMONTH");
		this.ListOfDataTypeFeatures.Remove("INVALID");
		this.ListOfDataTypeFeatures.Remove("LIST");
		this.ListOfDataTypeFeatures.Remove("MULTISET");
		this.ListOfDataTypeFeatures.Remove("NULL");
		this.ListOfDataTypeFeatures.Remove("OTHER");
		this.ListOfDataTypeFeatures.Remove("ROW");
		this.ListOfDataTypeFeatures.Remove("SET");
		this.ListOfDataTypeFeatures.Remove("SMARTLOBLOCATOR");
		this.ListOfDataTypeFeatures.Remove("SQLUDTFIXED");
		this.ListOfDataTypeFeatures.Remove("SQLUDTVAR");

		#endregion

		#region List of Datatypes that needs to be initialized to default value
		//Addition of support for Data Primitives  
		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_SERIAL))
		{
			// Each ContainsKey check leaves an entry the base already added unchanged and prevents
			// a duplicate Add. On a dictionary a duplicate Add would throw, and the empty catch
			// would then skip every remaining step.
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_SERIAL, SupportEnum.FULLSUPPORT);
		}
		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_NCHAR))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_NCHAR, SupportEnum.FULLSUPPORT);
		}
		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_BOOLEAN))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_BOOLEAN, SupportEnum.FULLSUPPORT);
		}

		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_DOUBLE_PRECISION))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_DOUBLE_PRECISION, SupportEnum.FULLSUPPORT);
		}

		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_LVARCHAR))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_LVARCHAR, SupportEnum.FULLSUPPORT);
		}

		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_NVARCHAR))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_NVARCHAR, SupportEnum.FULLSUPPORT);
		}

		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_SMALLFLOAT))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_SMALLFLOAT, SupportEnum.FULLSUPPORT);
		}
		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_INT8))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_INT8, SupportEnum.FULLSUPPORT);
		}
		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_SERIAL8))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_SERIAL8, SupportEnum.FULLSUPPORT);
		}
		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_MONEY))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_MONEY, SupportEnum.FULLSUPPORT);
		}
		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_DATETIME))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_DATETIME, SupportEnum.FULLSUPPORT);
		}
		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_BYTE))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_BYTE, SupportEnum.FULLSUPPORT);
		}
		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_TEXT))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_TEXT, SupportEnum.FULLSUPPORT);
		}

		if (!ListOfDataTypeFeatures.ContainsKey(VSDataType.SQL_TYPE_INTERVAL))
		{
			this.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_INTERVAL, SupportEnum.FULLSUPPORT);
		}
		#endregion

        // These types are added without checking whether they are already present, unlike the
        // feature entries above.
        DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_SERIAL);
        DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_SERIAL8);
        DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_DATETIME);
        DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_BYTE);
        DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_TEXT);
        DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_INTERVAL);
        DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_INT8);
        DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_SMALLFLOAT);
        DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_BOOLEAN);
        DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_BLOB);

        DataTypesWithPredefinedSize.Add(VSDataType.SQL_TYPE_CLOB);
        // BYTE and TEXT are the only types this method adds to the list of types that cannot be
        // used as a primary key.
        DataTypesThatCannotBeSetAsPKey.Add(VSDataType.SQL_TYPE_BYTE);
        DataTypesThatCannotBeSetAsPKey.Add(VSDataType.SQL_TYPE_TEXT);
      }
      catch { }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderProp).TraceInfo);
      VsaiDB2Trace.FncRetcode(223, 0);
    }

    /// <summary>
    /// Get the DbType for a given provider type
    /// </summary>
    /// <param name="outObj">System.Object - DbType</param>
    /// <param name="strTypeName">string - Provider Type</param>
    /// <returns>System.Object - DbType</returns>
    public override object GetProviderDBType(object outObj, string strTypeName)
    {
      // Names are matched exactly and case-sensitively. A name that matches no case, including
      // null and lower-case spellings such as "serial", returns outObj unchanged, so the value the
      // caller passes in acts as the fallback.
      switch (strTypeName)
      {
        #region VARCHAR types for DB2
        case "CHAR":
        case "CHARACTER":
        case "VARCHAR":
        case "LONGVAR":
        case "LONG VARCHAR":
        case "CLOB":
        case "TEXT":
        case "NCHAR":
        case "LVARCHAR":
        case "NVARCHAR":
        case "DATE":
        case "TIME":
        case "TIMESTAMP":
        case "TIMESTMP":
        case "DATETIME":
        case "Variable-length opaque type":
          // Character types, the date and time types and the variable-length opaque type are all
          // mapped to DbType.String rather than a date or binary DbType.
          outObj = DbType.String;
          break;
        #endregion
        #region INT DbTypes
        // SERIAL maps to Int32 like INTEGER, while SERIAL8, INT8 and BIGINT map to Int64.
        case "SERIAL":
          outObj = DbType.Int32;
          break;
        case "INTEGER":
          outObj = DbType.Int32;
          break;
        case "BIGINT":
        case "INT8":
        case "SERIAL8":
          outObj = DbType.Int64;
          break;
        #endregion
        #region BINARY DbTypes
        case "BINARY":
          outObj = DbType.Binary;
          break;
        case "SMALLINT":
          outObj = DbType.Int16;
          break;
        case "VARBIN":
          outObj = DbType.Binary;
          break;
        case "VARBINARY":
          outObj = DbType.Binary;
          break;
        case "BINARYLOB":
          outObj = DbType.Binary;
          break;
        case "FOR BIT DATA":
          outObj = DbType.Binary;
          break;
        #endregion
        #region DECIMAL DbTypes
        case "DECIMAL":
          outObj = DbType.Decimal;
          break;
        case "DOUBLE":
          outObj = DbType.Double;
          break;
        case "FLOAT":
          outObj = DbType.Double;
          break;
        case "REAL":
        case "SMALLFLOAT":
          outObj = DbType.Single;
          break;
        case "DECFLOAT":
          outObj = DbType.Decimal;
          break;
        #endregion
        #region BLOB
        case "BLOB":
          outObj = DbType.Binary;
          break;
        case "BYTE":
          outObj = DbType.Binary;
          break;
        #endregion
        #region Misc
        case "BOOLEAN":
          outObj = DbType.Boolean;
          break;
        // MONEY maps to DbType.Currency, and INTERVAL, below, maps to String.
        case "MONEY":
          outObj = DbType.Currency;
          break;
        case "INTERVAL":
          outObj = DbType.String;
          break;
        case "SET":
          outObj = DbType.Object;
          break;
        case "MULTISET":
          outObj = DbType.Object;
          break;
        case "LIST":
          outObj = DbType.Object;
          break;
        case "ROW":
          outObj = DbType.Object;
          break;
        case "NULL":
          outObj = DbType.Object;
          break;
        case "COLLECTION":
          outObj = DbType.Object;
          break;
        case "ROWREF":
          outObj = DbType.Object;
          break;
        case "ROW REFERENCE":
          outObj = DbType.Object;
          break;
        case "UDTFIXED":
          outObj = DbType.Object;
          break;
        case "REFSER8":
          outObj = DbType.Object;
          break;
        case "SENDRECV":
          outObj = DbType.Object;
          break;
        case "IMPEXP":
          outObj = DbType.Object;
          break;
        case "IMPEXPBIN":
          outObj = DbType.Object;
          break;
        case "UDRDEFAULT":
          outObj = DbType.Object;
          break;
        case "DBSENDRECV":
          outObj = DbType.Object;
          break;
        case "SRVSENDRECV":
          outObj = DbType.Object;
          break;
        case "UNKNOWN":
          outObj = DbType.Object;
          break;
        case "Named ROW":
          outObj = DbType.Object;
          break;
        case "DISTINCT":
          outObj = DbType.Object;
          break;
        #endregion
      }
      return outObj;
    }

    /// <summary>
    /// Get the .net Framework type for a given provider type
    /// </summary>
    /// <param name="outObj">System.Object - Framework Type</param>
    /// <param name="strTypeName">string - Provider Type</param>
    /// <returns>System.Object - Framework Type</returns>
    public override object GetFrameworkType(object outObj, string strTypeName)
    {

      // Unlike GetProviderDBType, a name that matches no case throws instead of returning outObj.
      // Callers have to handle three kinds of result: a Type, a type-name string (for REAL, MONEY
      // and INTERVAL) or null (for DISTINCT).
      switch (strTypeName)
      {
        #region VARCHAR types for DB2
        case "CHAR":
        case "CHARACTER":
        case "VARCHAR":
        case "LONGVAR":
        case "LONG VARCHAR":
        case "CLOB":
        case "TEXT":
        case "NCHAR":
        case "LVARCHAR":
        case "NVARCHAR":
        case "TIME":
        case "TIMESTAMP":
        case "TIMESTMP":
        case "DATE":
        case "DATETIME":
        case "Variable-length opaque type":
          outObj = typeof(string);
          break;
        case "DISTINCT":
          // DISTINCT is mapped to null here, whereas GetProviderDBType maps it to DbType.Object.
          outObj = null;
          break;
        #endregion
        #region INT Framework Types
        case "SERIAL":
          outObj = typeof(int);
          break;
        case "INTEGER":
          outObj = typeof(int);
          break;
        case "SMALLINT":
          outObj = typeof(short);
          break;
        case "BIGINT":
        case "INT8":
        case "SERIAL8":
          outObj = typeof(long);
          break;
        #endregion
        #region BINARY Framework types
        case "BINARY":
          outObj = typeof(System.Byte[]);
          break;
        case "VARBIN":
          outObj = typeof(System.Byte[]);
          break;
        case "VARBINARY":
          outObj = typeof(System.Byte[]);
          break;
        case "BINARYLOB":
          outObj = typeof(System.Byte[]);
          break;
        case "FOR BIT DATA":
          outObj = typeof(System.Byte[]);
          break;
        #endregion
        #region DECIMAL Framework types
        case "DECIMAL":
          outObj = typeof(decimal);
          break;
        case "DOUBLE":
          outObj = typeof(double);
          break;
        case "FLOAT":
          outObj = typeof(double);
          break;
        case "REAL":
          // A string holding the type name is returned here, not a Type object. MONEY and INTERVAL
          // below work the same way.
          outObj = "System.Single";
          break;
        case "SMALLFLOAT":
          outObj = typeof(float);
          break;
        case "DECFLOAT":
          outObj = typeof(decimal);
          break;
        #endregion
        #region BLOB Framework
        case "BLOB":
          outObj = typeof(System.Byte[]);
          break;
        case "BYTE":
          outObj = typeof(System.Byte[]);
          break;
        #endregion
        #region Misc
        case "BOOLEAN":
          outObj = typeof(bool);
          break;
        case "MONEY":
          outObj = "System.Decimal";
          break;
        case "INTERVAL":
          outObj = "System.TimeSpan";
          break;
        case "SET":
          outObj = typeof(System.Object);
          break;
        case "MULTISET":
          outObj = typeof(System.Object);
          break;
        case "LIST":
          outObj = typeof(System.Object);
          break;
        case "ROW":
          outObj = typeof(System.Object);
          break;
        case "NULL":
          outObj = typeof(System.Object);
          break;
        case "COLLECTION":
          outObj = typeof(System.Object);
          break;
        case "ROWREF":
          outObj = typeof(System.Object);
          break;
        case "ROW REFERENCE":
          outObj = typeof(System.Object);
          break;
        case "UDTFIXED":
          outObj = typeof(System.Object);
          break;
        case "REFSER8":
          outObj = typeof(System.Object);
          break;
        case "SENDRECV":
          outObj = typeof(System.Object);
          break;
        case "IMPEXP":
          outObj = typeof(System.Object);
          break;
        case "IMPEXPBIN":
          outObj = typeof(System.Object);
          break;
        case "UDRDEFAULT":
          outObj = typeof(System.Object);
          break;
        case "DBSENDRECV":
          outObj = typeof(System.Object);
          break;
        case "SRVSENDRECV":
          outObj = typeof(System.Object);
          break;
        case "UNKNOWN":
          outObj = typeof(System.Object);
          break;
        case "Named ROW":
          outObj = typeof(System.Object);
          break;
        default:
          // The type name is appended without a separator, so "FOO" gives "Unknown typenameFOO". A
          // null name also ends up here.
          throw new System.Exception("Unknown typename" + strTypeName);
        #endregion
      }
      return outObj;

    }

    public override AdoDotNetObjectIdentifierConverter GetObjectIdentifierConvertor(DataConnection connection)
    {
      // A new converter bound to the given connection is created on every call.
      return new IfxObjectIdentifierConverter(connection);
    }

    public override string GetCastAsStringForType(VSParameter parm)
    {
      // "VARCHAR(254)" is returned unchanged when the parameter is not an IfxParameter or when the
      // lookup fails.
      string str = "VARCHAR(254)";
      try
      {
        IfxParameter ifxParm = parm.DbParameterInst as IfxParameter;
        if (ifxParm != null)
        {
          // The base type name is mapped from the IfxType. Fixed-size numeric, float and date
          // types are used as they are; every other type gets the parameter Size appended. For
          // example, a Char parameter of size 10 might give "CHAR(10)".
          str = base.VsDataTypeInst._GetDB2TypeFromIBMDataDB2DtypeEnum(ifxParm.IfxType);
          switch (ifxParm.IfxType)
          {
            case IfxType.SmallInt:
            case IfxType.Integer:
            case IfxType.BigInt:
            case IfxType.Double:
            case IfxType.Decimal:
            case IfxType.Int8:
            case IfxType.Serial8:
            case IfxType.Serial:
            case IfxType.Date:
            case IfxType.Float:
            case IfxType.SmallFloat:
              break;
            default:
              str = str + "(" + ifxParm.Size + ")";
              break;
          }
          // A size of 0 on a VARCHAR is dropped to give plain "VARCHAR". Other sized types with a
          // size of 0 keep the suffix, so a Char parameter of size 0 gives "CHAR(0)".
          if (str.Equals("VARCHAR(0)"))
          {
            str = "VARCHAR";
          }
        }
      }
      catch (Exception)
      {
        // On failure the error is traced and str keeps the last value it was given.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderProp).TraceError,
                            "Could not get cast string for type : " + parm + parm.DbParameterInst.DbType);
        VsaiDB2Trace.FncData(221, 1, "ArgumentException: GetDbObjectDetails");
      }

      return str;
    }

    public override FormatFlags GetFormatFlags()
    {
      // Object names are formatted as they are given.
      return FormatFlags.NameAsIs;
    }

    public override int GetKeywordListID()
    {
      return 2;
    }

    public override bool SupportsScriptType(string scriptType)
    {
      // This accepts exactly the eight script kinds that GenerateScript answers from its own
      // resources. Matching is case-sensitive, and any other kind returns false.
      switch (scriptType)
      {
        case "NEWPROCEDURE":
        case "NEWTABLE":
        case "NEWVIEW":
        case "NEWINDEX":
        case "NEWSCRIPT":
        case "NEWUDF":
        case "NEWQUERY":
        case "NEWTRIGGER":
          return true;
      }
      return false;

    }

    public override string GenerateScript(string scriptType)
    {
      // Each recognised kind returns an Informix template looked up by resource name.
      switch (scriptType)
      {
        case "NEWTABLE":
          return GetResourceString("IDSTable");
        case "NEWPROCEDURE":
          return GetResourceString("IDSProc");
        case "NEWVIEW":
          return GetResourceString("IDSView");
        case "NEWINDEX":
          return GetResourceString("IDSIndex");
        case "NEWUDF":
          return GetResourceString("IDSUDF");
        case "NEWSCRIPT":
          return GetResourceString("IDSScript");
        case "NEWQUERY":
          return GetResourceString("IDSQuery");
        case "NEWTRIGGER":
          return GetResourceString("IDSTrigger");
        default:break;
      }

      // Kinds not handled above are passed to the base implementation.
      return base.GenerateScript(scriptType);
    }
    #endregion

    private static string GetResourceString(string name)
    {
      // The lookup goes through the shared ResourceManager for the current UI culture. A name with
      // no matching resource returns null rather than throwing.
      return ResourceStrings.ResourceManager.GetString(name);
    }
  }
}
