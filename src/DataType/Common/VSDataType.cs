using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Xml;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.DataType.Common
{
    /// <summary>
    /// A column data type: its SQL type name with the length, precision, scale and other attributes
    /// of a declaration. Each provider derives its family of types from this class; the instance
    /// created with a connection is the data type in use, through which the static factory creates.
    /// </summary>
    public class VSDataType
    {
        #region SQL type names
        public const string SQL_TYPE_BIGINT = "BIGINT";
        public const string SQL_TYPE_BINARY = "BINARY";
        public const string SQL_TYPE_BLOB = "BLOB";
        public const string SQL_TYPE_BOOLEAN = "BOOLEAN";
        public const string SQL_TYPE_BYTE = "BYTE";
        public const string SQL_TYPE_CHAR = "CHAR";
        public const string SQL_TYPE_CHAR2_VARYING = "CHARACTER VARYING";
        public const string SQL_TYPE_CHARACTER = "CHARACTER";
        public const string SQL_TYPE_CHAR_VARYING = "CHAR VARYING";
        public const string SQL_TYPE_CLOB = "CLOB";
        public const string SQL_TYPE_DATALINK = "DATALINK";
        public const string SQL_TYPE_DATE = "DATE";
        public const string SQL_TYPE_DATETIME = "DATETIME";
        public const string SQL_TYPE_DBCLOB = "DBCLOB";
        public const string SQL_TYPE_DEC = "DEC";
        public const string SQL_TYPE_DECFLOAT = "DECFLOAT";
        public const string SQL_TYPE_DECIMAL = "DECIMAL";
        public const string SQL_TYPE_DOUBLE = "DOUBLE";
        public const string SQL_TYPE_DOUBLE_PRECISION = "DOUBLE PRECISION";
        public const string SQL_TYPE_FLOAT = "FLOAT";
        public const string SQL_TYPE_GRAPHIC = "GRAPHIC";
        public const string SQL_TYPE_IDENTITY = "IDENTITY";
        public const string SQL_TYPE_INT = "INT";
        public const string SQL_TYPE_INT8 = "INT8";
        public const string SQL_TYPE_INTEGER = "INTEGER";
        public const string SQL_TYPE_INTERVAL = "INTERVAL";
        public const string SQL_TYPE_LONGVARBINARY = "LONG VARBINARY";
        public const string SQL_TYPE_LONGVARCHAR = "LONG VARCHAR";
        public const string SQL_TYPE_LONGVARGRAPHIC = "LONG VARGRAPHIC";
        public const string SQL_TYPE_LVARCHAR = "LVARCHAR";
        public const string SQL_TYPE_MONEY = "MONEY";
        public const string SQL_TYPE_NCHAR = "NCHAR";
        public const string SQL_TYPE_NUMERIC = "NUMERIC";
        public const string SQL_TYPE_NVARCHAR = "NVARCHAR";
        public const string SQL_TYPE_REAL = "REAL";
        public const string SQL_TYPE_ROWID = "ROWID";
        public const string SQL_TYPE_SERIAL = "SERIAL";
        public const string SQL_TYPE_SERIAL8 = "SERIAL8";
        public const string SQL_TYPE_SMALLFLOAT = "SMALLFLOAT";
        public const string SQL_TYPE_SMALLINIT = "SMALLINT";
        public const string SQL_TYPE_SPECIAL_USER_DEFINED = "USER DEFINED";
        public const string SQL_TYPE_TEXT = "TEXT";
        public const string SQL_TYPE_TIME = "TIME";
        public const string SQL_TYPE_TIMESTAMP = "TIMESTAMP";
        public const string SQL_TYPE_TIMESTMP = "TIMESTMP";
        public const string SQL_TYPE_VARBINARY = "VARBINARY";
        public const string SQL_TYPE_VARCHAR = "VARCHAR";
        public const string SQL_TYPE_VARGRAPHIC = "VARGRAPHIC";
        #endregion

        #region Defaults
        /// <summary>Type of an instance created without a type name.</summary>
        public const string SQL_DEFAULT_TYPE = SQL_TYPE_VARCHAR;
        /// <summary>Largest VARCHAR length of the server in use (a provider sets its own).</summary>
        public static int SQL_DEFAULT_VARCHAR_LENGTH = 32672;
        /// <summary>Largest CHARACTER length of the server in use (a provider sets its own).</summary>
        public static int SQL_DEFAULT_CHARACTER_LENGTH = 254;
        /// <summary>Marks a length that does not apply to the type.</summary>
        public const int SQL_NOT_APPLICABLE = -1;
        public const int SQL_DEFAULT_BLOB_LENGTH = 1;
        public const string SQL_DEFAULT_BLOB_UNIT = "M";
        public const string SQL_DEFAULT_VALUE_BLOB = "NULL";
        public const int MAX_BLOB_LENGTH = 2147483647;
        public const int SQL_DEFAULT_CLOB_LENGTH = 1;
        public const string SQL_DEFAULT_CLOB_UNIT = "M";
        public const string SQL_DEFAULT_VALUE_CLOB = "NULL";
        public const int MAX_CLOB_LENGTH = 2147483647;
        /// <summary>Storage length in bytes of a double.</summary>
        public const int SQL_DEFAULT_DOUBLE_LENGTH = 8;
        public const string SQL_DEFAULT_VALUE_DOUBLE = "0";
        /// <summary>Default of a DATETIME column: the current time, to the column's qualifier.</summary>
        public const string SQL_DEFAULT_IDS_VALUE_DATETIME = "CURRENT";
        #endregion

        /// <summary>A family's utility instance, kept by the provider classes.</summary>
        protected static VSDataType m_utility;
        /// <summary>The data type created with the latest connection: the static factory creates through it.</summary>
        private static VSDataType m_dataTypeInUse;

        protected string m_type;
        protected int m_length;
        protected int m_precision;
        protected int m_scale;
        protected string m_unit;
        protected string m_defaultValue;
        protected int m_maxLength;
        protected bool m_CCSID;
        protected int m_CCSIDLength;
        protected SortedList m_compatibleDataTypes;
        protected SortedList m_PromotionalDataTypes;

        private int reserveForNVarchar;
        private int startIndexForSerial;
        private string storageForTextByte = "";
        private string timeQualifierForDateTime = "";

        /// <summary>A type of the default type name.</summary>
        protected VSDataType()
            : this((string)null)
        {
        }

        /// <summary>
        /// The data type of a connection. It becomes the data type in use, so the static
        /// ClassFactory creates the types of that connection's provider.
        /// </summary>
        protected VSDataType(VSConnection vsConn)
            : this((string)null)
        {
            m_dataTypeInUse = this;
        }

        /// <summary>A type of the given name, trimmed and upper-cased (null gives the default type).</summary>
        protected VSDataType(string type)
        {
            m_type = (type ?? SQL_DEFAULT_TYPE).Trim().ToUpper();
            m_length = 0;
            m_precision = 0;
            m_scale = 0;
            m_unit = null;
            m_defaultValue = "NULL";
            m_maxLength = SQL_NOT_APPLICABLE;
            m_CCSID = false;
            m_CCSIDLength = SQL_NOT_APPLICABLE;
            DataTypeSchema = "";
            NoCharSubType = true;
            DefaultSchema = true;
            m_compatibleDataTypes = new SortedList();
            m_PromotionalDataTypes = new SortedList();
        }

        #region Static factory
        /// <summary>The data type in use, else the utility instance, else a generic one.</summary>
        private static VSDataType DataTypeInUse
        {
            get { return m_dataTypeInUse ?? m_utility ?? new VSDataType(); }
        }

        /// <summary>Creates the named type through the data type in use.</summary>
        public static VSDataType ClassFactory(string type)
        {
            return DataTypeInUse._ClassFactory(type);
        }

        /// <summary>One instance of every type of the data type in use, keyed by type name.</summary>
        public static SortedList getAllInstancesOfTheDataTypesAsArray()
        {
            return DataTypeInUse._GetAllInstancesOfTheDataTypesAsArray();
        }
        #endregion

        #region Properties
        public string Type
        {
            get { return m_type; }
        }

        public int Length
        {
            get { return m_length; }
            set { m_length = value; }
        }

        public virtual int Precision
        {
            get { return m_precision; }
            set { m_precision = value; }
        }

        public virtual int Scale
        {
            get { return m_scale; }
            set { m_scale = value; }
        }

        /// <summary>Unit written after a large-object length, such as "K" or "M".</summary>
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        /// <summary>Default value as SQL text; "NULL" unless set.</summary>
        public string DefaultValue
        {
            get { return m_defaultValue; }
            set { m_defaultValue = value; }
        }

        public bool CCSID
        {
            get { return m_CCSID; }
            set { m_CCSID = value; }
        }

        public int CCSIDLength
        {
            get { return m_CCSIDLength; }
            set { m_CCSIDLength = value; }
        }

        public bool EBCDICSchema { get; set; }

        public bool ASCIISchema { get; set; }

        /// <summary>Schema of a user-defined type; empty for built-in types.</summary>
        public string DataTypeSchema { get; set; }

        public bool ForBitData { get; set; }

        public bool ForSBCSData { get; set; }

        public bool ForMixedData { get; set; }

        public bool NoCharSubType { get; set; }

        public bool DefaultSchema { get; set; }

        public virtual int ReserveForNVarchar
        {
            get { return reserveForNVarchar; }
            set { reserveForNVarchar = value; }
        }

        public virtual int StartIndexForSerial
        {
            get { return startIndexForSerial; }
            set { startIndexForSerial = value; }
        }

        public virtual string StorageForTextByte
        {
            get { return storageForTextByte; }
            set { storageForTextByte = value; }
        }

        public virtual string TimeQualifierForDateTime
        {
            get { return timeQualifierForDateTime; }
            set { timeQualifierForDateTime = value; }
        }
        #endregion

        #region Compatibility and promotion
        /// <summary>Refills the promotion list; a type promotes at least to itself.</summary>
        public virtual SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(m_type, m_type);
            return m_PromotionalDataTypes;
        }

        /// <summary>Refills the compatibility list; a type is at least compatible with itself.</summary>
        public virtual SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(m_type, m_type);
            return m_compatibleDataTypes;
        }
        #endregion

        #region Declaration and values
        /// <summary>
        /// Declaration text: the type name, its size parts, and with includeDefValue the default.
        /// excludeExtra leaves out the FOR ... DATA clauses.
        /// </summary>
        public virtual string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string formalDecl = Type + GetTheExtraDeclParts(excludeExtra);
            if (includeDefValue)
            {
                formalDecl += "\tDEFAULT\t" + DefaultValue;
            }
            return formalDecl;
        }

        /// <summary>
        /// The parts after the type name: "(precision,scale)" when a precision is set, else
        /// "(length unit)" for a type that takes a length (one with a maximum length), then, unless
        /// excludeExtra, the FOR BIT/SBCS/MIXED DATA clause.
        /// </summary>
        protected string GetTheExtraDeclParts(bool excludeExtra)
        {
            string parts = "";
            if (m_precision > 0)
            {
                parts = "(" + m_precision + "," + m_scale + ")";
            }
            else if (m_length > 0 && m_maxLength != SQL_NOT_APPLICABLE)
            {
                parts = "(" + m_length + m_unit + ")";
            }
            if (!excludeExtra)
            {
                if (ForBitData)
                    parts += " FOR BIT DATA";
                else if (ForSBCSData)
                    parts += " FOR SBCS DATA";
                else if (ForMixedData)
                    parts += " FOR MIXED DATA";
            }
            return parts;
        }

        /// <summary>
        /// Converts text to a value of the type's .NET type (bytes for bit data); null when the text
        /// does not convert.
        /// </summary>
        public virtual object ConvertValue(string val)
        {
            try
            {
                System.Type target = _GetVSSystemEquivDataType(Type);
                if (ForBitData || target == typeof(byte[]))
                    return Encoding.UTF8.GetBytes(val);
                if (target == typeof(TimeSpan))
                    return TimeSpan.Parse(val);
                return Convert.ChangeType(val, target);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The parameter's value as text (bytes read as UTF-8); null for no value or DBNull.</summary>
        public virtual string ConvertToString(DbParameter dbParam)
        {
            object value = dbParam.Value;
            if (value == null || value.Equals(DBNull.Value))
                return null;
            byte[] bytes = value as byte[];
            if (bytes != null)
                return Encoding.UTF8.GetString(bytes);
            return Convert.ToString(value);
        }
        #endregion

        #region Type lookups
        /// <summary>A built-in SQL type: its .NET type, that type's display name and its DbType.</summary>
        private class TypeEntry
        {
            public readonly string Name;
            public readonly System.Type SystemType;
            public readonly string Display;
            public readonly DbType DbType;
            /// <summary>False for aliases and types that are not offered in lists.</summary>
            public readonly bool Listed;

            public TypeEntry(string name, System.Type systemType, string display, DbType dbType, bool listed)
            {
                Name = name;
                SystemType = systemType;
                Display = display;
                DbType = dbType;
                Listed = listed;
            }
        }

        /// <summary>The built-in types; the first listed entry of a DbType is its preferred name.</summary>
        private static readonly TypeEntry[] BuiltInTypes = new TypeEntry[]
        {
            new TypeEntry(SQL_TYPE_BIGINT, typeof(long), "long", DbType.Int64, true),
            new TypeEntry(SQL_TYPE_INTEGER, typeof(int), "int", DbType.Int32, true),
            new TypeEntry(SQL_TYPE_INT, typeof(int), "int", DbType.Int32, false),
            new TypeEntry(SQL_TYPE_IDENTITY, typeof(int), "int", DbType.Int32, false),
            new TypeEntry(SQL_TYPE_SMALLINIT, typeof(short), "short", DbType.Int16, true),
            new TypeEntry(SQL_TYPE_DECIMAL, typeof(decimal), "Decimal", DbType.Decimal, true),
            new TypeEntry(SQL_TYPE_DEC, typeof(decimal), "Decimal", DbType.Decimal, false),
            new TypeEntry(SQL_TYPE_NUMERIC, typeof(decimal), "Decimal", DbType.Decimal, true),
            new TypeEntry(SQL_TYPE_DECFLOAT, typeof(decimal), "Decimal", DbType.Decimal, true),
            new TypeEntry(SQL_TYPE_REAL, typeof(float), "Single", DbType.Single, true),
            new TypeEntry(SQL_TYPE_DOUBLE, typeof(double), "double", DbType.Double, true),
            new TypeEntry(SQL_TYPE_FLOAT, typeof(double), "double", DbType.Double, true),
            new TypeEntry(SQL_TYPE_DOUBLE_PRECISION, typeof(double), "double", DbType.Double, false),
            new TypeEntry(SQL_TYPE_CHARACTER, typeof(string), "string", DbType.StringFixedLength, true),
            new TypeEntry(SQL_TYPE_CHAR, typeof(string), "string", DbType.StringFixedLength, false),
            new TypeEntry(SQL_TYPE_VARCHAR, typeof(string), "string", DbType.String, true),
            new TypeEntry(SQL_TYPE_CHAR_VARYING, typeof(string), "string", DbType.String, false),
            new TypeEntry(SQL_TYPE_CHAR2_VARYING, typeof(string), "string", DbType.String, false),
            new TypeEntry(SQL_TYPE_LONGVARCHAR, typeof(string), "string", DbType.String, true),
            new TypeEntry(SQL_TYPE_CLOB, typeof(string), "string", DbType.String, true),
            new TypeEntry(SQL_TYPE_GRAPHIC, typeof(string), "string", DbType.StringFixedLength, true),
            new TypeEntry(SQL_TYPE_VARGRAPHIC, typeof(string), "string", DbType.String, true),
            new TypeEntry(SQL_TYPE_LONGVARGRAPHIC, typeof(string), "string", DbType.String, true),
            new TypeEntry(SQL_TYPE_DBCLOB, typeof(string), "string", DbType.String, true),
            new TypeEntry(SQL_TYPE_DATALINK, typeof(string), "string", DbType.String, true),
            new TypeEntry(SQL_TYPE_SPECIAL_USER_DEFINED, typeof(string), "string", DbType.String, false),
            new TypeEntry(SQL_TYPE_BLOB, typeof(byte[]), "Byte[]", DbType.Binary, true),
            new TypeEntry(SQL_TYPE_BINARY, typeof(byte[]), "Byte[]", DbType.Binary, true),
            new TypeEntry(SQL_TYPE_VARBINARY, typeof(byte[]), "Byte[]", DbType.Binary, true),
            new TypeEntry(SQL_TYPE_LONGVARBINARY, typeof(byte[]), "Byte[]", DbType.Binary, false),
            new TypeEntry(SQL_TYPE_ROWID, typeof(byte[]), "Byte[]", DbType.Binary, true),
            new TypeEntry(SQL_TYPE_DATE, typeof(DateTime), "DateTime", DbType.Date, true),
            new TypeEntry(SQL_TYPE_TIME, typeof(TimeSpan), "TimeSpan", DbType.Time, true),
            new TypeEntry(SQL_TYPE_TIMESTAMP, typeof(DateTime), "DateTime", DbType.DateTime, true),
            new TypeEntry(SQL_TYPE_TIMESTMP, typeof(DateTime), "DateTime", DbType.DateTime, false),
        };

        /// <summary>The entry of a type name (null gives the default type), or null.</summary>
        private static TypeEntry FindBuiltIn(string type)
        {
            type = (type ?? SQL_DEFAULT_TYPE).Trim().ToUpper();
            foreach (TypeEntry entry in BuiltInTypes)
            {
                if (entry.Name.Equals(type))
                    return entry;
            }
            return null;
        }

        /// <summary>Creates the named type; the generic class holds any name.</summary>
        public virtual VSDataType _ClassFactory(string type)
        {
            return new VSDataType(type);
        }

        /// <summary>The .NET type of the named type's values; string for unknown names.</summary>
        public virtual System.Type _GetVSSystemEquivDataType(string type)
        {
            TypeEntry entry = FindBuiltIn(type);
            return entry == null ? typeof(string) : entry.SystemType;
        }

        /// <summary>The display name of the .NET type of the named type's values.</summary>
        public virtual string _GetVSSystemEquivDataTypeToString(string type)
        {
            TypeEntry entry = FindBuiltIn(type);
            return entry == null ? "string" : entry.Display;
        }

        /// <summary>
        /// The types whose values have the given .NET type ("Int32", "System.Int64", ...), keyed by
        /// type name; every type when the name does not resolve or no type matches.
        /// </summary>
        public virtual SortedList _DotNetClassFactory(string type)
        {
            SortedList dataTypes = new SortedList();
            try
            {
                if (!type.StartsWith("System."))
                    type = "System." + type.Substring(0, 1).ToUpper() + type.Substring(1);
                System.Type dotNetType = System.Type.GetType(type);
                if (dotNetType != null)
                {
                    foreach (TypeEntry entry in BuiltInTypes)
                    {
                        if (entry.Listed && entry.SystemType == dotNetType)
                            dataTypes.Add(entry.Name, _ClassFactory(entry.Name));
                    }
                }
                if (dataTypes.Count == 0)
                    dataTypes = _GetAllInstancesOfTheDataTypesAsArray();
            }
            catch (Exception)
            {
                dataTypes = _GetAllInstancesOfTheDataTypesAsArray();
            }
            return dataTypes;
        }

        /// <summary>One instance of every listed type, keyed by type name.</summary>
        public virtual SortedList _GetAllInstancesOfTheDataTypesAsArray()
        {
            SortedList all = new SortedList();
            foreach (TypeEntry entry in BuiltInTypes)
            {
                if (entry.Listed)
                    all.Add(entry.Name, _ClassFactory(entry.Name));
            }
            return all;
        }

        /// <summary>The provider type code (here the System.Data.DbType) of the named type.</summary>
        public virtual object _GetIBMDataDB2EquivalentDtypeEnum(string type)
        {
            TypeEntry entry = FindBuiltIn(type);
            return entry == null ? DbType.String : entry.DbType;
        }

        /// <summary>The provider type code of the named type as text, or null for unknown names.</summary>
        public virtual string _GetIBMDataDB2EquivalentDtype(string type)
        {
            TypeEntry entry = FindBuiltIn(type);
            return entry == null ? null : "System.Data.DbType." + entry.DbType;
        }

        /// <summary>The preferred type name of a provider type code; VARCHAR when none matches.</summary>
        public virtual string _GetDB2TypeFromIBMDataDB2DtypeEnum(Enum type)
        {
            if (type is DbType)
            {
                foreach (TypeEntry entry in BuiltInTypes)
                {
                    if (entry.Listed && entry.DbType.Equals(type))
                        return entry.Name;
                }
            }
            return SQL_TYPE_VARCHAR;
        }
        #endregion

        #region Copy, compare and XML
        /// <summary>Copies every attribute but the type name onto vsdt and returns vsdt.</summary>
        public virtual VSDataType CopyAllAttributes(VSDataType vsdt)
        {
            if (null != vsdt)
            {
                vsdt.ASCIISchema = ASCIISchema;
                vsdt.CCSID = CCSID;
                vsdt.CCSIDLength = CCSIDLength;
                vsdt.DefaultSchema = DefaultSchema;
                vsdt.DefaultValue = DefaultValue;
                vsdt.EBCDICSchema = EBCDICSchema;
                vsdt.DataTypeSchema = DataTypeSchema;
                vsdt.ForBitData = ForBitData;
                vsdt.ForMixedData = ForMixedData;
                vsdt.ForSBCSData = ForSBCSData;
                vsdt.Length = Length;
                vsdt.NoCharSubType = NoCharSubType;
                vsdt.Precision = Precision;
                vsdt.Scale = Scale;
                vsdt.Unit = Unit;
                vsdt.ReserveForNVarchar = ReserveForNVarchar;
                vsdt.StartIndexForSerial = StartIndexForSerial;
                vsdt.StorageForTextByte = StorageForTextByte;
                vsdt.TimeQualifierForDateTime = TimeQualifierForDateTime;
            }
            return vsdt;
        }

        /// <summary>
        /// True when both are null, or both have the same type name and type attributes (the default
        /// value, DefaultSchema and NoCharSubType belong to the column, not the type).
        /// </summary>
        public virtual bool _AreTypesTheSame(VSDataType type1, VSDataType type2)
        {
            if (type1 == null || type2 == null)
                return type1 == type2;
            return type1.Type == type2.Type && type1.Length == type2.Length && type1.Precision == type2.Precision &&
                   type1.Scale == type2.Scale && type1.Unit == type2.Unit &&
                   type1.CCSID == type2.CCSID && type1.CCSIDLength == type2.CCSIDLength &&
                   type1.EBCDICSchema == type2.EBCDICSchema && type1.ASCIISchema == type2.ASCIISchema &&
                   type1.DataTypeSchema == type2.DataTypeSchema &&
                   type1.ForBitData == type2.ForBitData && type1.ForSBCSData == type2.ForSBCSData &&
                   type1.ForMixedData == type2.ForMixedData &&
                   type1.ReserveForNVarchar == type2.ReserveForNVarchar && type1.StartIndexForSerial == type2.StartIndexForSerial &&
                   type1.StorageForTextByte == type2.StorageForTextByte &&
                   type1.TimeQualifierForDateTime == type2.TimeQualifierForDateTime;
        }

        /// <summary>Appends a DB2_DATA_TYPE_SPECIFICS element with the type's attributes to root.</summary>
        public virtual void ToXML(XmlNode root)
        {
            XmlDocument doc = root.OwnerDocument;
            XmlNode parent = doc.CreateNode(XmlNodeType.Element, "DB2_DATA_TYPE_SPECIFICS", "");
            root.AppendChild(parent);
            foreach (string[] element in XmlElements())
            {
                XmlNode child = doc.CreateNode(XmlNodeType.Element, element[0], "");
                child.InnerText = element[1];
                parent.AppendChild(child);
            }
        }

        /// <summary>Writes the same DB2_DATA_TYPE_SPECIFICS element as ToXML.</summary>
        public virtual void GetXML(XmlTextWriter writer)
        {
            writer.WriteStartElement("DB2_DATA_TYPE_SPECIFICS");
            foreach (string[] element in XmlElements())
            {
                writer.WriteElementString(element[0], element[1]);
            }
            writer.WriteEndElement();
        }

        /// <summary>Element name and text of each attribute the XML writers carry (UNIT only when set).</summary>
        private ArrayList XmlElements()
        {
            ArrayList elements = new ArrayList();
            elements.Add(new string[] { "TYPENAME", Type });
            elements.Add(new string[] { "LENGTH", m_length.ToString() });
            elements.Add(new string[] { "PRECISION", m_precision.ToString() });
            elements.Add(new string[] { "SCALE", m_scale.ToString() });
            if (null != m_unit)
                elements.Add(new string[] { "UNIT", m_unit });
            elements.Add(new string[] { "FOR_BIT_DATA", ForBitData.ToString() });
            elements.Add(new string[] { "FOR_SBCS_DATA", ForSBCSData.ToString() });
            elements.Add(new string[] { "FOR_MIXED_DATA", ForMixedData.ToString() });
            elements.Add(new string[] { "EBCDIC_SCHEMA", EBCDICSchema.ToString() });
            elements.Add(new string[] { "ASCII_SCHEMA", ASCIISchema.ToString() });
            elements.Add(new string[] { "DATA_TYPE_SCHEMA", DataTypeSchema });
            elements.Add(new string[] { "CCSID", CCSID.ToString() });
            elements.Add(new string[] { "CCSID_LENGTH", CCSIDLength.ToString() });
            return elements;
        }
        #endregion
    }
}
