/*
 * Translates Informix SQL type names into concrete type objects, CLR types, display strings and
 * IBM.Data.Informix IfxType values, and maps IfxType values back to names. Each lookup is a chain
 * of exact string comparisons against the inherited SQL_TYPE_ constants, and the two IfxType
 * lookups fall back to prefix and substring checks for canonical names. _ClassFactory builds the
 * class for one name, while _DotNetClassFactory and _GetAllInstancesOfTheDataTypesAsArray build
 * SortedLists of candidate types keyed by name through the static VSDataType.ClassFactory. Each
 * instance also carries four Informix attributes (storage, time qualifier, reserve, serial start
 * index) that take part in equality, copying and both XML writers. Constructing any instance
 * resets static default lengths and may create the shared VSDataType.m_utility, so that state is
 * process-wide rather than per object.
 */
using System;
using System.Collections;
using System.Xml;
using IBM.Data.Informix;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    /// <summary>
    /// Summary Description for IBMDB2 data type
    /// </summary>
    public class VSDataTypeIfx : VSDataTypeDB2
    {
        //Common Part
        protected string m_storage;
		/// <summary>
		/// m_storage, m_timeQualifier, m_reserve and m_startIndex back the four Informix-specific
		/// properties at the end of the class. InitializeClassFields sets them to "", "", 0 and 1.
		/// They are compared in _AreTypesTheSame, copied in CopyAllAttributes and written as
		/// STORAGE, TIMEQUALIFIER, RESERVE and STARTINDEX by both XML writers.
		/// </summary>
		protected string m_timeQualifier;
		/// <summary>
		/// Read and written only through ReserveForNVarchar, which applies no range check, so any
		/// int, negative values included, is kept.
		/// </summary>
		protected int m_reserve;
		/// <summary>
		/// Read and written through StartIndexForSerial; it starts at 1 rather than 0.
		/// </summary>
		protected int m_startIndex;

        /// <summary>
        /// Create a VSDataType instance with default NULL type.
        /// </summary>
        public VSDataTypeIfx()
        {
            // The base default constructor runs first. The null argument then makes
            // InitializeClassFields use SQL_DEFAULT_TYPE as the type name.
            InitializeClassFields(null);
        }

        /// <summary>
        /// Create a VSDataType instance from a VSConnection instance.
        /// </summary>
        /// <param name="vsConn">The VSConnection instance.</param>
        public VSDataTypeIfx(VSConnection vsConn) : base(vsConn)
        {
            // This runs after base(vsConn), so any value the base constructor gave to the fields
            // InitializeClassFields assigns is overwritten with the defaults here.
            InitializeClassFields(null);
        }

		/// <summary>
        /// Create a VSDataType instance based on a default type with default options.
        /// </summary>
        /// <param name="type">The default type.</param>
		public VSDataTypeIfx(string type)
		{
			// No connection is passed to the base. InitializeClassFields trims and upper-cases the
			// name, so " decimal " is stored as "DECIMAL". _ClassFactory returns an instance built
			// this way for any name it does not recognize.
			InitializeClassFields(type);
		}

        /// <summary>
        /// Compare the inherited attributes between 2 data types.
        /// </summary>
        /// <param name="type1">The 1st data type.</param>
        /// <param name="type2">The 2nd data type.</param>
        /// <returns>Return true if the 2 data types are equal in all attributes; otherwise, return false.</returns>
        public override bool _AreTypesTheSame(VSDataType type1, VSDataType type2)
        {
            // Two null types are treated as the same.
            if (type1 == null && type2 == null)
            {
                return true;
            }
            // Exactly one null means the types differ; past this check both are non-null.
            if (type1 == null || type2 == null)
            {
                return false;
            }

            // All seventeen attributes must match, and && stops at the first mismatch. Type,
            // StorageForTextByte and TimeQualifierForDateTime are compared by calling Equals on
            // type1's value, so a null there throws rather than returning false. DefaultValue,
            // DefaultSchema and NoCharSubType are not compared, although CopyAllAttributes copies
            // them, so two types that differ only in those count as the same.
            return (type1.Type.Equals(type2.Type) && (type1.Length == type2.Length) && (type1.Scale == type2.Scale) && (type1.Precision == type2.Precision) &&
                    (type1.CCSID.Equals(type2.CCSID)) && (type1.CCSIDLength == type2.CCSIDLength) &&
                    (type1.EBCDICSchema.Equals(type2.EBCDICSchema)) && (type1.ASCIISchema.Equals(type2.ASCIISchema)) && (type1.DataTypeSchema.Equals(type2.DataTypeSchema)) &&
                    (type1.ForBitData.Equals(type2.ForBitData)) && (type1.ForSBCSData.Equals(type2.ForSBCSData)) && (type1.ForMixedData.Equals(type2.ForMixedData)) &&
                    (type1.Unit == type2.Unit) && (type1.ReserveForNVarchar == type2.ReserveForNVarchar) && (type1.StorageForTextByte.Equals(type2.StorageForTextByte)) &&
                    (type1.StartIndexForSerial == type2.StartIndexForSerial) && (type1.TimeQualifierForDateTime.Equals(type2.TimeQualifierForDateTime)));
        }

        /// <summary>
        /// Factory method for type.  
        /// </summary>
        /// <param name="type">Type to be created using factory method</param>
        public override VSDataType _ClassFactory(String type)
        {
			// A null name falls back to SQL_DEFAULT_TYPE, and every name is trimmed and
			// upper-cased, so " varchar" and "VARCHAR" build the same class.
			if (null == type)
				type = VSDataType.SQL_DEFAULT_TYPE;
			type = type.Trim().ToUpper();

			// Only whole names match, tested top to bottom, and the first match wins. Several
			// spellings share one class: INTEGER and INT, CHARACTER and CHAR, the three
			// varying-character names, and DECIMAL and DEC. The literal aliases "LONGVARCHAR",
			// "LONGVAR" and "LONGVARGRAPHIC" are also accepted. A name with extra text, such as a
			// length suffix, matches nothing and ends in the final else as a plain VSDataTypeIfx
			// that carries the normalized name.
			if (type.Equals(SQL_TYPE_BIGINT))
				return new IBMDB2BigInit();
			else if (type.Equals(SQL_TYPE_INTEGER))
				return new IBMDB2Integer();
			else if (type.Equals(SQL_TYPE_IDENTITY))
				return new IBMDB2Identity();
			else if (type.Equals(SQL_TYPE_INT))
				return new IBMDB2Integer();
			else if (type.Equals(SQL_TYPE_CLOB))
				return new IBMDB2Clob();
			else if (type.Equals(SQL_TYPE_BLOB))
				return new IBMDB2Blob();
			else if (type.Equals(SQL_TYPE_DBCLOB))
				return new IBMDB2DBClob();
			else if (type.Equals(SQL_TYPE_SMALLINIT))
				return new IBMDB2SmallInit();
			else if (type.Equals(SQL_TYPE_CHARACTER))
				return new IBMDB2Character();
			else if (type.Equals(SQL_TYPE_CHAR))
				return new IBMDB2Character();
			else if (type.Equals(SQL_TYPE_VARCHAR))
				return new IBMDB2VarChar();
			else if (type.Equals(SQL_TYPE_CHAR_VARYING))
				return new IBMDB2VarChar();
			else if (type.Equals(SQL_TYPE_CHAR2_VARYING))
				return new IBMDB2VarChar();
			else if (type.Equals(SQL_TYPE_LONGVARCHAR) || type.Equals("LONGVARCHAR") || type.Equals("LONGVAR"))
				return new IBMDB2LongVarChar();
			else if (type.Equals(SQL_TYPE_LONGVARGRAPHIC) || type.Equals("LONGVARGRAPHIC"))
				return new IBMDB2LongVarGraphic();
			else if (type.Equals(SQL_TYPE_BINARY))
			{
				// BINARY gets no class of its own. The object is an IBMDB2Character whose
				// ForBitData flag is set before it is returned.
				VSDataTypeDB2 binary = new IBMDB2Character();
				binary.ForBitData = true;
				return binary;
			}
			else if (type.Equals(SQL_TYPE_VARBINARY))
			{
				// Unlike BINARY and LONGVARBINARY, VARBINARY has a dedicated class and needs no
				// flag.
				return new IBMDB2Varbinary();
			}
			else if (type.Equals(SQL_TYPE_LONGVARBINARY))
			{
				// LONGVARBINARY follows the same pattern as BINARY: it is built as an
				// IBMDB2LongVarChar with ForBitData set.
				VSDataTypeDB2 longVarBinary = new IBMDB2LongVarChar();
				longVarBinary.ForBitData = true;
				return longVarBinary;
			}
			else if (type.Equals(SQL_TYPE_GRAPHIC))
				return new IBMDB2Graphic();
			else if (type.Equals(SQL_TYPE_VARGRAPHIC))
				return new IBMDB2VarGraphic();
			else if (type.Equals(SQL_TYPE_DECIMAL))
				return new IBMDB2Decimal();
			else if (type.Equals(SQL_TYPE_DEC))
				return new IBMDB2Decimal();
			else if (type.Equals(SQL_TYPE_NUMERIC))
				return new IBMDB2Numeric();
			else if (type.Equals(SQL_TYPE_DATALINK))
				return new IBMDB2Datalink();
			else if (type.Equals(SQL_TYPE_FLOAT))
				return new IBMDB2Float();
			else if (type.Equals(SQL_TYPE_DECFLOAT))
				return new IBMDB2DecFloat();
			else if (type.Equals(SQL_TYPE_DATE))
				return new IBMDB2Date();
			else if (type.Equals(SQL_TYPE_TIME))
				return new IBMDB2Time();
			else if (type.Equals(SQL_TYPE_TIMESTAMP) || type.Equals(SQL_TYPE_TIMESTMP))
				return new IBMDB2TimeStamp();
			else if (type.Equals(SQL_TYPE_REAL))
				return new IBMDB2Real();
			else if (type.Equals(SQL_TYPE_DOUBLE))
				return new IBMDB2Double();
			else if (type.Equals(SQL_TYPE_DOUBLE_PRECISION))
				return new IBMIfxDoublePrecision();
			else if (type.Equals(SQL_TYPE_ROWID))
				return new IBMDB2RowId();
			else if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
				return new IBMDB2SpecialUDT();
			else if (type.Equals(SQL_TYPE_LVARCHAR))
				return new IBMIfxLVarchar();
			else if (type.Equals(SQL_TYPE_TEXT))
				return new IBMIfxText();
			else if (type.Equals(SQL_TYPE_INT8))
				return new IBMIfxInt8();
			else if (type.Equals(SQL_TYPE_SMALLFLOAT))
				return new IBMIfxSmallFloat();
			else if (type.Equals(SQL_TYPE_MONEY))
				return new IBMIfxMoney();
			else if (type.Equals(SQL_TYPE_BYTE))
				return new IBMIfxByte();
			else if (type.Equals(SQL_TYPE_DATETIME))
				return new IBMIfxDateTime();
			else if (type.Equals(SQL_TYPE_SERIAL))
				return new IBMIfxSerial();
			else if (type.Equals(SQL_TYPE_SERIAL8))
				return new IBMIfxSerial8();
			else if (type.Equals(SQL_TYPE_NCHAR))
				return new IBMIfxNChar();
			else if (type.Equals(SQL_TYPE_NVARCHAR))
				return new IBMIfxNVarchar();
			else if (type.Equals(SQL_TYPE_INTERVAL))
				return new IBMIfxInterval();
			else if (type.Equals(SQL_TYPE_BOOLEAN))
				return new IBMIfxBoolean();
			else
				return new VSDataTypeIfx(type);
		}

        /// <summary>
        /// Maps a type name to the CLR type that holds its values, using the same null default and
        /// trim/upper-case normalization as _ClassFactory. SERIAL and SERIAL8 map to int and long,
        /// like INTEGER and BIGINT; BOOLEAN maps to short and INTERVAL to string. Any name not in
        /// the chain yields string, and that includes names that _ClassFactory handles but this
        /// chain does not test.
        /// </summary>
        public override Type _GetVSSystemEquivDataType(String type)
        {
            if (null == type)
                type = VSDataType.SQL_DEFAULT_TYPE;
            type = type.Trim().ToUpper();

            // Each branch compares the whole normalized name, so a name carrying a length suffix
            // is not found and the method returns string.
            if (type.Equals(SQL_TYPE_BIGINT))
                return typeof(long);
            else if (type.Equals(SQL_TYPE_INTEGER))
                return typeof(int);
            else if (type.Equals(SQL_TYPE_INT))
                return typeof(int);
            else if (type.Equals(SQL_TYPE_CLOB))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_BLOB))
                return typeof(byte[]);
            else if (type.Equals(SQL_TYPE_DBCLOB))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_SMALLINIT))
                return typeof(short);
            else if (type.Equals(SQL_TYPE_CHARACTER))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_CHAR))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_VARCHAR))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_CHAR_VARYING))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_CHAR2_VARYING))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_GRAPHIC))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_LONGVARGRAPHIC))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_LONGVARCHAR))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_VARGRAPHIC))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_DECIMAL))
                return typeof(decimal);
            else if (type.Equals(SQL_TYPE_DEC))
                return typeof(decimal);
            else if (type.Equals(SQL_TYPE_FLOAT))
                return typeof(double);
            else if (type.Equals(SQL_TYPE_DATE))
                return typeof(DateTime);
            else if (type.Equals(SQL_TYPE_TIME))
                return typeof(TimeSpan);
            else if (type.Equals(SQL_TYPE_TIMESTAMP))
                return typeof(DateTime);
            else if (type.Equals(SQL_TYPE_TIMESTMP))
                return typeof(DateTime);
            else if (type.Equals(SQL_TYPE_REAL))
                return typeof(float);
            else if (type.Equals(SQL_TYPE_DOUBLE))
                return typeof(double);
            else if (type.Equals(SQL_TYPE_DOUBLE_PRECISION))
                return typeof(double);
            else if (type.Equals(SQL_TYPE_ROWID))
                return typeof(byte[]);
            else if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_LVARCHAR))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_TEXT))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_INT8))
                return typeof(long);
            else if (type.Equals(SQL_TYPE_SMALLFLOAT))
                return typeof(float);
            else if (type.Equals(SQL_TYPE_MONEY))
                return typeof(decimal);
            else if (type.Equals(SQL_TYPE_BYTE))
                return typeof(byte[]);
            else if (type.Equals(SQL_TYPE_DATETIME))
                return typeof(DateTime);
            else if (type.Equals(SQL_TYPE_SERIAL))
                return typeof(int);
            else if (type.Equals(SQL_TYPE_SERIAL8))
                return typeof(long);
            else if (type.Equals(SQL_TYPE_NCHAR))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_NVARCHAR))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_INTERVAL))
                return typeof(string);
            else if (type.Equals(SQL_TYPE_BOOLEAN))
                return typeof(short);
            else
                return typeof(string);
        }

        /// <summary>.NET class factory for data type.
		/// </summary>
		/// <param name="type">.NET class type</param>
		public override SortedList _DotNetClassFactory(String type)
        {

			// SortedList orders its entries by key, not by the order of the Add calls below. Add
			// throws on a duplicate key, and the catch at the end of the method handles that.
			SortedList dataTypes = new SortedList();

			Type dotNetType = null;
			try
			{
				// Short names become System-qualified CLR names by upper-casing the first letter.
				// "decimal" becomes "System.Decimal" and "string" becomes "System.String", and
				// Type.GetType resolves both. "float" is left unchanged and "long" becomes
				// "System.Long"; Type.GetType resolves neither, so both end with the full list. An
				// empty string throws on type[0] and a null throws on StartsWith; the catch turns
				// both into the full list.
				if (!type.StartsWith("System.") && !type.Equals("float"))
				{
					type = "System." + type[0].ToString().ToUpper() + type.Substring(1);
				}
				// Type.GetType returns null for a name it cannot resolve instead of throwing,
				// which is why the null check follows.
				dotNetType = System.Type.GetType(type);

				if (null == dotNetType)
				{
					// An unresolved name gets every type. This is the same list returned for an
					// unmatched CLR type and for any exception.
					dataTypes = VSDataType.getAllInstancesOfTheDataTypesAsArray();
				}
				else if (dotNetType.Equals(typeof(long)))
				{
					// BIGINT, SERIAL8 and INT8 are the types whose values fit a long. Each entry
					// is keyed by its SQL name, so a caller can look up a candidate by name.
					dataTypes.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BIGINT));
					dataTypes.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL8));
					dataTypes.Add(VSDataType.SQL_TYPE_INT8, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INT8));
				}
				else if (dotNetType.Equals(typeof(int)))
				{
					// INTEGER and SERIAL both hold int values.
					dataTypes.Add(VSDataType.SQL_TYPE_INTEGER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTEGER));
					dataTypes.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SERIAL));
				}
                else if (dotNetType.Equals(typeof(short)))
                {
                    // Only SMALLINIT is offered for short. _GetVSSystemEquivDataType also maps
                    // BOOLEAN to short, but BOOLEAN is offered in the string branch below.
                    dataTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLINIT));
                }
                else if (dotNetType.Equals(typeof(string)))
                {
                    // Fourteen character-like types are offered for string, INTERVAL and BOOLEAN
                    // among them.
                    dataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER));
                    // The VARCHAR candidate is given Length 254 before it is added; the other
                    // entries keep whatever defaults their classes set. If the factory result is
                    // not a VSDataTypeIfx, the as-cast yields null and the Length assignment
                    // throws, which the catch turns into the full list.
                    VSDataTypeIfx varchar = VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR) as VSDataTypeIfx;
                    varchar.Length = 254;
                    dataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, varchar);
                    dataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR));
                    dataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARGRAPHIC));
                    dataTypes.Add(VSDataType.SQL_TYPE_LONGVARGRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARGRAPHIC));
                    dataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.ClassFactory(VSDataType.SQL_TYPE_GRAPHIC));
                    dataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DBCLOB));
                    dataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_CLOB));
                    dataTypes.Add(VSDataType.SQL_TYPE_LVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_LVARCHAR));
                    dataTypes.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TEXT));
                    dataTypes.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_NCHAR));
                    dataTypes.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.ClassFactory(VSDataType.SQL_TYPE_NVARCHAR));
                    dataTypes.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_INTERVAL));
                    dataTypes.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BOOLEAN));
                }
                else if (dotNetType.Equals(typeof(decimal)))
                {
                    // DECIMAL is offered with Precision 31, and MONEY keeps its own defaults. The
                    // as-cast follows the same null-then-catch rule as the VARCHAR case.
                    VSDataTypeIfx decimalType = VSDataType.ClassFactory(VSDataType.SQL_TYPE_DECIMAL) as VSDataTypeIfx;
                    decimalType.Precision = 31;
                    dataTypes.Add(VSDataType.SQL_TYPE_DECIMAL, decimalType);
                    dataTypes.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.ClassFactory(VSDataType.SQL_TYPE_MONEY));
                }
                else if (dotNetType.Equals(typeof(double)))
                {
                    // SMALLFLOAT is offered for double too, although _GetVSSystemEquivDataType maps
                    // it to float.
                    dataTypes.Add(VSDataType.SQL_TYPE_DOUBLE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DOUBLE));
                    dataTypes.Add(VSDataType.SQL_TYPE_FLOAT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_FLOAT));
                    dataTypes.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.ClassFactory(VSDataType.SQL_TYPE_SMALLFLOAT));
                }
                else if (dotNetType.Equals(typeof(float)))
                {
                    dataTypes.Add(VSDataType.SQL_TYPE_REAL, VSDataType.ClassFactory(VSDataType.SQL_TYPE_REAL));
                }
                else if (dotNetType.Equals(typeof(byte[])))
                {
                    // For byte[], BLOB and BYTE are offered as they are. VARCHAR, CHARACTER and
                    // LONGVARCHAR are offered as bit-data variants under their plain names, so
                    // only the ForBitData flag, not the key, tells them apart from the character
                    // versions.
                    dataTypes.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BLOB));
                    VSDataTypeIfx bitDataType = VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARCHAR) as VSDataTypeIfx;
                    bitDataType.ForBitData = true;
                    dataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, bitDataType);
                    bitDataType = VSDataType.ClassFactory(VSDataType.SQL_TYPE_CHARACTER) as VSDataTypeIfx;
                    bitDataType.ForBitData = true;
                    dataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, bitDataType);
                    bitDataType = VSDataType.ClassFactory(VSDataType.SQL_TYPE_LONGVARCHAR) as VSDataTypeIfx;
                    bitDataType.ForBitData = true;
                    dataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, bitDataType);
                    dataTypes.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_BYTE));
                }
                else if (dotNetType.Equals(typeof(DateTime)))
                {
                    // DATE, TIMESTAMP and DATETIME are offered for DateTime; TIME alone is offered
                    // for TimeSpan below.
                    dataTypes.Add(VSDataType.SQL_TYPE_DATE, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATE));
                    dataTypes.Add(VSDataType.SQL_TYPE_TIMESTAMP, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIMESTAMP));
                    dataTypes.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.ClassFactory(VSDataType.SQL_TYPE_DATETIME));
                }
                else if (dotNetType.Equals(typeof(TimeSpan)))
                {
                    dataTypes.Add(VSDataType.SQL_TYPE_TIME, VSDataType.ClassFactory(VSDataType.SQL_TYPE_TIME));
                }
                else
                {
                    // A resolved CLR type that no branch handles, such as System.Boolean or
                    // System.Guid, also gets the full list.
                    dataTypes = VSDataType.getAllInstancesOfTheDataTypesAsArray();
                }
            }
			catch (Exception)
			{
				// Any exception in the try block, whether from a bad name, a duplicate key or a
				// failed cast, discards what was built so far. The caller then gets the full list,
				// never a partial one.
				dataTypes = VSDataType.getAllInstancesOfTheDataTypesAsArray();
			}

			return dataTypes;
        }

		//getAllInstancesOfTheDataTypesAsArray  
        public override SortedList _GetAllInstancesOfTheDataTypesAsArray()
        {
            // Builds one instance for each of 31 type names through VSDataType.ClassFactory, keyed
            // by name, and iteration follows key order. A duplicate key would throw
            // ArgumentException, and nothing here catches it. BLOB, BINARY and VARBINARY are not
            // in this list; BLOB appears only in the byte[] branch of _DotNetClassFactory.
            SortedList allTypes = new SortedList();
            allTypes.Add(SQL_TYPE_REAL, VSDataType.ClassFactory(SQL_TYPE_REAL));
            allTypes.Add(SQL_TYPE_TIME, VSDataType.ClassFactory(SQL_TYPE_TIME));
            allTypes.Add(SQL_TYPE_CHARACTER, VSDataType.ClassFactory(SQL_TYPE_CHARACTER));
            allTypes.Add(SQL_TYPE_VARCHAR, VSDataType.ClassFactory(SQL_TYPE_VARCHAR));
            allTypes.Add(SQL_TYPE_LONGVARCHAR, VSDataType.ClassFactory(SQL_TYPE_LONGVARCHAR));
            allTypes.Add(SQL_TYPE_VARGRAPHIC, VSDataType.ClassFactory(SQL_TYPE_VARGRAPHIC));
            allTypes.Add(SQL_TYPE_LONGVARGRAPHIC, VSDataType.ClassFactory(SQL_TYPE_LONGVARGRAPHIC));
            allTypes.Add(SQL_TYPE_GRAPHIC, VSDataType.ClassFactory(SQL_TYPE_GRAPHIC));
            allTypes.Add(SQL_TYPE_DBCLOB, VSDataType.ClassFactory(SQL_TYPE_DBCLOB));
            allTypes.Add(SQL_TYPE_CLOB, VSDataType.ClassFactory(SQL_TYPE_CLOB));
            allTypes.Add(SQL_TYPE_BIGINT, VSDataType.ClassFactory(SQL_TYPE_BIGINT));
            allTypes.Add(SQL_TYPE_INTEGER, VSDataType.ClassFactory(SQL_TYPE_INTEGER));
            allTypes.Add(SQL_TYPE_SMALLINIT, VSDataType.ClassFactory(SQL_TYPE_SMALLINIT));
            allTypes.Add(SQL_TYPE_DOUBLE, VSDataType.ClassFactory(SQL_TYPE_DOUBLE));
            allTypes.Add(SQL_TYPE_FLOAT, VSDataType.ClassFactory(SQL_TYPE_FLOAT));
            allTypes.Add(SQL_TYPE_DECIMAL, VSDataType.ClassFactory(SQL_TYPE_DECIMAL));
            allTypes.Add(SQL_TYPE_DATE, VSDataType.ClassFactory(SQL_TYPE_DATE));
            allTypes.Add(SQL_TYPE_TIMESTAMP, VSDataType.ClassFactory(SQL_TYPE_TIMESTAMP));

			// The thirteen Informix-specific names follow the eighteen shared ones above.
			allTypes.Add(SQL_TYPE_LVARCHAR, VSDataType.ClassFactory(SQL_TYPE_LVARCHAR));
			allTypes.Add(SQL_TYPE_TEXT, VSDataType.ClassFactory(SQL_TYPE_TEXT));
			allTypes.Add(SQL_TYPE_INT8, VSDataType.ClassFactory(SQL_TYPE_INT8));
			allTypes.Add(SQL_TYPE_SMALLFLOAT, VSDataType.ClassFactory(SQL_TYPE_SMALLFLOAT));
			allTypes.Add(SQL_TYPE_MONEY, VSDataType.ClassFactory(SQL_TYPE_MONEY));
			allTypes.Add(SQL_TYPE_BYTE, VSDataType.ClassFactory(SQL_TYPE_BYTE));
			allTypes.Add(SQL_TYPE_DATETIME, VSDataType.ClassFactory(SQL_TYPE_DATETIME));
			allTypes.Add(SQL_TYPE_SERIAL, VSDataType.ClassFactory(SQL_TYPE_SERIAL));
			allTypes.Add(SQL_TYPE_SERIAL8, VSDataType.ClassFactory(SQL_TYPE_SERIAL8));
			allTypes.Add(SQL_TYPE_NCHAR, VSDataType.ClassFactory(SQL_TYPE_NCHAR));
			allTypes.Add(SQL_TYPE_NVARCHAR, VSDataType.ClassFactory(SQL_TYPE_NVARCHAR));
			allTypes.Add(SQL_TYPE_INTERVAL, VSDataType.ClassFactory(SQL_TYPE_INTERVAL));
			allTypes.Add(SQL_TYPE_BOOLEAN, VSDataType.ClassFactory(SQL_TYPE_BOOLEAN));

			return allTypes;
        }

        /// <summary>Get equivalent System supported data type.
		/// </summary>
		/// <param name="type">type</param>
		public override string _GetVSSystemEquivDataTypeToString(string type)
        {
            // Uses the same normalization as _GetVSSystemEquivDataType but returns a display name,
            // and the spellings are mixed. "Byte[]", "Decimal", "DateTime" and "TimeSpan" are
            // CLR-style names, while "long", "int" and "double" are C# keywords. REAL gives
            // "Single" but SMALLFLOAT gives "float", DOUBLE PRECISION gives "double precision",
            // and BOOLEAN gives "boolean" although the Type version returns short. Unmatched names
            // give "string".
            if (null == type)
                type = VSDataType.SQL_DEFAULT_TYPE;
            type = type.Trim().ToUpper();

            if (type.Equals(SQL_TYPE_BIGINT))
                return "long";
            else if (type.Equals(SQL_TYPE_INTEGER))
                return "int";
            else if (type.Equals(SQL_TYPE_INT))
                return "int";
            else if (type.Equals(SQL_TYPE_CLOB))
                return "string";
            else if (type.Equals(SQL_TYPE_BLOB))
                return "Byte[]";
            else if (type.Equals(SQL_TYPE_DBCLOB))
                return "string";
            else if (type.Equals(SQL_TYPE_SMALLINIT))
                return "short";
            else if (type.Equals(SQL_TYPE_CHARACTER))
                return "string";
            else if (type.Equals(SQL_TYPE_CHAR))
                return "string";
            else if (type.Equals(SQL_TYPE_VARCHAR))
                return "string";
            else if (type.Equals(SQL_TYPE_CHAR_VARYING))
                return "string";
            else if (type.Equals(SQL_TYPE_CHAR2_VARYING))
                return "string";
            else if (type.Equals(SQL_TYPE_LONGVARCHAR))
                return "string";
            else if (type.Equals(SQL_TYPE_GRAPHIC))
                return "string";
            else if (type.Equals(SQL_TYPE_VARGRAPHIC))
                return "string";
            else if (type.Equals(SQL_TYPE_LONGVARGRAPHIC))
                return "string";
            else if (type.Equals(SQL_TYPE_DECIMAL))
                return "Decimal";
            else if (type.Equals(SQL_TYPE_DEC))
                return "Decimal";
            else if (type.Equals(SQL_TYPE_FLOAT))
                return "double";
            else if (type.Equals(SQL_TYPE_DATE))
                return "DateTime";
            else if (type.Equals(SQL_TYPE_TIME))
                return "TimeSpan";
            else if (type.Equals(SQL_TYPE_TIMESTAMP))
                return "DateTime";
            else if (type.Equals(SQL_TYPE_TIMESTMP))
                return "DateTime";
            else if (type.Equals(SQL_TYPE_REAL))
                return "Single";
            else if (type.Equals(SQL_TYPE_DOUBLE))
                return "double";
            else if (type.Equals(SQL_TYPE_DOUBLE_PRECISION))
                return "double precision";
            else if (type.Equals(SQL_TYPE_ROWID))
                return "Byte[]";
            else if (type.Equals(SQL_TYPE_SPECIAL_USER_DEFINED))
                return "string";
            else if (type.Equals(SQL_TYPE_LVARCHAR))
                return "string";
            else if (type.Equals(SQL_TYPE_TEXT))
                return "string";
            else if (type.Equals(SQL_TYPE_INT8))
                return "long";
            else if (type.Equals(SQL_TYPE_SMALLFLOAT))
                return "float";
            else if (type.Equals(SQL_TYPE_MONEY))
                return "Decimal";
            else if (type.Equals(SQL_TYPE_BYTE))
                return "Byte[]";
            else if (type.Equals(SQL_TYPE_DATETIME))
                return "DateTime";
            else if (type.Equals(SQL_TYPE_SERIAL))
                return "int";
            else if (type.Equals(SQL_TYPE_SERIAL8))
                return "long";
            else if (type.Equals(SQL_TYPE_NCHAR))
                return "string";
            else if (type.Equals(SQL_TYPE_NVARCHAR))
                return "string";
            else if (type.Equals(SQL_TYPE_INTERVAL))
                return "string";
            else if (type.Equals(SQL_TYPE_BOOLEAN))
                return "boolean";
            else
                return "string";
        }

        /// <summary>Get equivalent Informix.Data.Informix data type enumeration base on the DB2 type.
        /// </summary>
        /// <param name="type">type</param>
        public override object _GetIBMDataDB2EquivalentDtypeEnum(string type)
        {
            // Unlike the other lookups, this one does not replace a null name with
            // SQL_DEFAULT_TYPE, so a null reaches type.Equals below and throws
            // NullReferenceException. A non-null name is trimmed and upper-cased.
            if (null != type)
                type = type.Trim().ToUpper();

            // Exact names are tested first. INT8 and SERIAL8 share BigInt with BIGINT, SERIAL
            // gives Integer, and BOOLEAN gives SmallInt. MONEY gives Decimal, TEXT gives Clob,
            // BYTE gives Blob and DATETIME gives Timestamp. INTERVAL, LVARCHAR and NVARCHAR all
            // give VarChar. DECIMAL gives Decimal but DEC gives Numeric, and REAL gives
            // SmallFloat.
            if (type.Equals(SQL_TYPE_BIGINT))
                return IfxType.BigInt;
            else if (type.Equals(SQL_TYPE_INTEGER))
                return IfxType.Integer;
            else if (type.Equals(SQL_TYPE_INT))
                return IfxType.Integer;
            else if (type.Equals(SQL_TYPE_CLOB))
                return IfxType.Clob;
            else if (type.Equals(SQL_TYPE_BLOB))
                return IfxType.Blob;
            else if (type.Equals(SQL_TYPE_DBCLOB))
                return IfxType.DbClob;
            else if (type.Equals(SQL_TYPE_SMALLINIT))
                return IfxType.SmallInt;
            else if (type.Equals(SQL_TYPE_CHARACTER))
                return IfxType.Char;
            else if (type.Equals(SQL_TYPE_CHAR))
                return IfxType.Char;
            else if (type.Equals(SQL_TYPE_VARCHAR))
                return IfxType.VarChar;
            else if (type.Equals(SQL_TYPE_CHAR_VARYING))
                return IfxType.VarChar;
            else if (type.Equals(SQL_TYPE_CHAR2_VARYING))
                return IfxType.VarChar;
            else if (type.Equals(SQL_TYPE_LONGVARCHAR))
                return IfxType.LongVarChar;
            else if (type.Equals(SQL_TYPE_GRAPHIC))
                return IfxType.Graphic;
            else if (type.Equals(SQL_TYPE_VARGRAPHIC))
                return IfxType.VarGraphic;
            else if (type.Equals(SQL_TYPE_LONGVARGRAPHIC))
                return IfxType.LongVarGraphic;
            else if (type.Equals(SQL_TYPE_DECIMAL))
                return IfxType.Decimal;
            else if (type.Equals(SQL_TYPE_DEC))
                return IfxType.Numeric;
            else if (type.Equals(SQL_TYPE_FLOAT))
                return IfxType.Float;
            else if (type.Equals(SQL_TYPE_DATE))
                return IfxType.Date;
            else if (type.Equals(SQL_TYPE_TIME))
                return IfxType.Time;
            else if (type.Equals(SQL_TYPE_TIMESTAMP))
                return IfxType.Timestamp;
            else if (type.Equals(SQL_TYPE_TIMESTMP))
                return IfxType.Timestamp;
            else if (type.Equals(SQL_TYPE_REAL))
                return IfxType.SmallFloat;
            else if (type.Equals(SQL_TYPE_DOUBLE))
                return IfxType.Double;
            else if (type.Equals(SQL_TYPE_DOUBLE_PRECISION))
                return IfxType.Double;
            else if (type.Equals(SQL_TYPE_LVARCHAR))
                return IfxType.VarChar;
            else if (type.Equals(SQL_TYPE_TEXT))
                return IfxType.Clob;
            else if (type.Equals(SQL_TYPE_INT8))
                return IfxType.BigInt;
            else if (type.Equals(SQL_TYPE_SMALLFLOAT))
                return IfxType.SmallFloat;
            else if (type.Equals(SQL_TYPE_MONEY))
                return IfxType.Decimal;
            else if (type.Equals(SQL_TYPE_BYTE))
                return IfxType.Blob;
            else if (type.Equals(SQL_TYPE_DATETIME))
                return IfxType.Timestamp;
            else if (type.Equals(SQL_TYPE_SERIAL))
                return IfxType.Integer;
            else if (type.Equals(SQL_TYPE_SERIAL8))
                return IfxType.BigInt;
            else if (type.Equals(SQL_TYPE_NCHAR))
                return IfxType.Char;
            else if (type.Equals(SQL_TYPE_NVARCHAR))
                return IfxType.VarChar;
            else if (type.Equals(SQL_TYPE_INTERVAL))
                return IfxType.VarChar;
            else if (type.Equals(SQL_TYPE_BOOLEAN))
                return IfxType.SmallInt;

            //handling canonical string form
            if (type.StartsWith("LONG"))
            {
                // Only names with no exact match get this far, for example a canonical form that
                // carries a length or a bit-data clause. A LONG-prefixed name that has BIT
                // anywhere in it and also contains any varying-character constant gives
                // LongVarBinary. A LONG name with BIT but none of those constants falls through to
                // the checks after this block.
                if (type.IndexOf("BIT") != -1)
                {
                    if (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)
                        return IfxType.LongVarBinary;
                }
                else
                {
                    // Without BIT, a varying-character constant anywhere in the name gives
                    // LongVarChar. The VARGRAPHIC test comes only after the VARCHAR tests, so a
                    // name that contains both gives LongVarChar.
                    if (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)
                        return IfxType.LongVarChar;
                    if (type.IndexOf(SQL_TYPE_VARGRAPHIC) != -1)
                        return IfxType.LongVarGraphic;
                }
            }
            // A BIT name with a varying-character prefix gives VarBinary, and one with a CHAR or
            // CHARACTER prefix gives Binary. Any other name, including a BIT name with neither
            // prefix, ends at the Char default.
            if (type.IndexOf("BIT") != -1)
            {
                // The varying prefixes are tested before the CHAR prefix, which "CHAR VARYING" and
                // "CHARACTER VARYING" also start with.
                if (type.StartsWith(SQL_TYPE_VARCHAR) || type.StartsWith(SQL_TYPE_CHAR_VARYING) || type.StartsWith(SQL_TYPE_CHAR2_VARYING))
                    return IfxType.VarBinary;
                if (type.StartsWith(SQL_TYPE_CHAR) || type.StartsWith(SQL_TYPE_CHARACTER))
                    return IfxType.Binary;
            }

            //default value
            return IfxType.Char;
        }

        /// <summary>Get the DB2 type name from the Informix data type enumeration.
        /// </summary>
        /// <param name="type">type</param>
        public override string _GetDB2TypeFromIBMDataDB2DtypeEnum(Enum type)
        {
            // Reverses the enum lookup, but information is lost because several names share one
            // value. INT8 and SERIAL8 come back as BIGINT, SERIAL as INTEGER, MONEY as DECIMAL,
            // DATETIME as TIMESTAMP and BOOLEAN as SMALLINIT, and SmallFloat gives REAL. DEC
            // round-trips through Numeric. Enum.Equals compares both the enum type and the value,
            // so an enum of another type matches nothing and gives VARCHAR, as does an IfxType
            // value with no branch, such as Binary. A null argument throws on the first Equals.
            if (type.Equals(IfxType.BigInt))
                return SQL_TYPE_BIGINT;
            else if (type.Equals(IfxType.Integer))
                return SQL_TYPE_INTEGER;
            else if (type.Equals(IfxType.Clob))
                return SQL_TYPE_CLOB;
            else if (type.Equals(IfxType.Blob))
                return SQL_TYPE_BLOB;
            else if (type.Equals(IfxType.DbClob))
                return SQL_TYPE_DBCLOB;
            else if (type.Equals(IfxType.SmallInt))
                return SQL_TYPE_SMALLINIT;
            else if (type.Equals(IfxType.Char))
                return SQL_TYPE_CHARACTER;
            else if (type.Equals(IfxType.VarChar))
                return SQL_TYPE_VARCHAR;
            else if (type.Equals(IfxType.LongVarChar))
                return SQL_TYPE_LONGVARCHAR;
            else if (type.Equals(IfxType.Graphic))
                return SQL_TYPE_GRAPHIC;
            else if (type.Equals(IfxType.VarGraphic))
                return SQL_TYPE_VARGRAPHIC;
            else if (type.Equals(IfxType.LongVarGraphic))
                return SQL_TYPE_LONGVARGRAPHIC;
            else if (type.Equals(IfxType.VarBinary))
                return SQL_TYPE_VARBINARY;
            else if (type.Equals(IfxType.LongVarBinary))
                return SQL_TYPE_LONGVARBINARY;
            else if (type.Equals(IfxType.Decimal))
                return SQL_TYPE_DECIMAL;
            else if (type.Equals(IfxType.Numeric))
                return SQL_TYPE_DEC;
            else if (type.Equals(IfxType.Float))
                return SQL_TYPE_FLOAT;
            else if (type.Equals(IfxType.Date))
                return SQL_TYPE_DATE;
            else if (type.Equals(IfxType.Time))
                return SQL_TYPE_TIME;
            else if (type.Equals(IfxType.Timestamp))
                return SQL_TYPE_TIMESTAMP;
            else if (type.Equals(IfxType.SmallFloat))
                return SQL_TYPE_REAL;
            else if (type.Equals(IfxType.Double))
                return SQL_TYPE_DOUBLE;
            else if (type.Equals(IfxType.DecimalFloat))
                return SQL_TYPE_DECFLOAT;
            else
                return SQL_TYPE_VARCHAR;
        }

        /// <summary>
        /// Returns the IfxType member as source text, for example
        /// "IBM.Data.Informix.IfxType.BigInt" for BIGINT, INT8 or SERIAL8. This chain covers ROWID,
        /// BINARY and VARBINARY, which the enum version lacks. It maps REAL and SMALLFLOAT to Real,
        /// where the enum version uses SmallFloat. An exact match returns the fully qualified text,
        /// while the canonical fallback below returns a bare member name such as "VarBinary", and
        /// an unmatched name returns null instead of a default.
        /// </summary>
        public override String _GetIBMDataDB2EquivalentDtype(string type)
        {
            // The name is neither trimmed, upper-cased nor defaulted, so a null throws on this
            // first Equals. A value like " bigint" matches no constant, contains neither LONG nor
            // BIT, and returns null.
            if (type.Equals(SQL_TYPE_BIGINT))
                return "IBM.Data.Informix.IfxType.BigInt";
            else if (type.Equals(SQL_TYPE_INTEGER))
                return "IBM.Data.Informix.IfxType.Integer";
            else if (type.Equals(SQL_TYPE_INT))
                return "IBM.Data.Informix.IfxType.Integer";
            else if (type.Equals(SQL_TYPE_CLOB))
                return "IBM.Data.Informix.IfxType.Clob";
            else if (type.Equals(SQL_TYPE_BLOB))
                return "IBM.Data.Informix.IfxType.Blob";
            else if (type.Equals(SQL_TYPE_DBCLOB))
                return "IBM.Data.Informix.IfxType.DbClob";
            else if (type.Equals(SQL_TYPE_SMALLINIT))
                return "IBM.Data.Informix.IfxType.SmallInt";
            else if (type.Equals(SQL_TYPE_CHARACTER))
                return "IBM.Data.Informix.IfxType.Char";
            else if (type.Equals(SQL_TYPE_CHAR))
                return "IBM.Data.Informix.IfxType.Char";
            else if (type.Equals(SQL_TYPE_VARCHAR))
                return "IBM.Data.Informix.IfxType.VarChar";
            else if (type.Equals(SQL_TYPE_CHAR_VARYING))
                return "IBM.Data.Informix.IfxType.VarChar";
            else if (type.Equals(SQL_TYPE_CHAR2_VARYING))
                return "IBM.Data.Informix.IfxType.VarChar";
            else if (type.Equals(SQL_TYPE_LONGVARCHAR))
                return "IBM.Data.Informix.IfxType.LongVarChar";
            else if (type.Equals(SQL_TYPE_GRAPHIC))
                return "IBM.Data.Informix.IfxType.Graphic";
            else if (type.Equals(SQL_TYPE_VARGRAPHIC))
                return "IBM.Data.Informix.IfxType.VarGraphic";
            else if (type.Equals(SQL_TYPE_LONGVARGRAPHIC))
                return "IBM.Data.Informix.IfxType.LongVarGraphic";
            else if (type.Equals(SQL_TYPE_DECIMAL))
                return "IBM.Data.Informix.IfxType.Decimal";
            else if (type.Equals(SQL_TYPE_DEC))
                return "IBM.Data.Informix.IfxType.Numeric";
            else if (type.Equals(SQL_TYPE_FLOAT))
                return "IBM.Data.Informix.IfxType.Float";
            else if (type.Equals(SQL_TYPE_DATE))
                return "IBM.Data.Informix.IfxType.Date";
            else if (type.Equals(SQL_TYPE_TIME))
                return "IBM.Data.Informix.IfxType.Time";
            else if (type.Equals(SQL_TYPE_TIMESTAMP))
                return "IBM.Data.Informix.IfxType.Timestamp";
            else if (type.Equals(SQL_TYPE_TIMESTMP))
                return "IBM.Data.Informix.IfxType.Timestamp";
            else if (type.Equals(SQL_TYPE_REAL))
                return "IBM.Data.Informix.IfxType.Real";
            else if (type.Equals(SQL_TYPE_DOUBLE))
                return "IBM.Data.Informix.IfxType.Double";
            else if (type.Equals(SQL_TYPE_DOUBLE_PRECISION))
                return "IBM.Data.Informix.IfxType.Double";
            else if (type.Equals(SQL_TYPE_ROWID))
                return "IBM.Data.Informix.IfxType.RowId";
            else if (type.Equals(SQL_TYPE_BINARY))
                return "IBM.Data.Informix.IfxType.Binary";
            else if (type.Equals(SQL_TYPE_VARBINARY))
                return "IBM.Data.Informix.IfxType.VarBinary";
            else if (type.Equals(SQL_TYPE_LVARCHAR))
                return "IBM.Data.Informix.IfxType.VarChar";
            else if (type.Equals(SQL_TYPE_TEXT))
                return "IBM.Data.Informix.IfxType.Clob";
            else if (type.Equals(SQL_TYPE_INT8))
                return "IBM.Data.Informix.IfxType.BigInt";
            else if (type.Equals(SQL_TYPE_SMALLFLOAT))
                return "IBM.Data.Informix.IfxType.Real";
            else if (type.Equals(SQL_TYPE_MONEY))
                return "IBM.Data.Informix.IfxType.Decimal";
            else if (type.Equals(SQL_TYPE_BYTE))
                return "IBM.Data.Informix.IfxType.Blob";
            else if (type.Equals(SQL_TYPE_DATETIME))
                return "IBM.Data.Informix.IfxType.Timestamp";
            else if (type.Equals(SQL_TYPE_SERIAL))
                return "IBM.Data.Informix.IfxType.Integer";
            else if (type.Equals(SQL_TYPE_SERIAL8))
                return "IBM.Data.Informix.IfxType.BigInt";
            else if (type.Equals(SQL_TYPE_NCHAR))
                return "IBM.Data.Informix.IfxType.Char";
            else if (type.Equals(SQL_TYPE_NVARCHAR))
                return "IBM.Data.Informix.IfxType.VarChar";
            else if (type.Equals(SQL_TYPE_INTERVAL))
                return "IBM.Data.Informix.IfxType.VarChar";
            else if (type.Equals(SQL_TYPE_BOOLEAN))
                return "IBM.Data.Informix.IfxType.SmallInt";

            //handling canonical string form
            if (type.StartsWith("LONG"))
            {
                // Applies the same LONG-prefix rules as the enum version, but returns member names
                // without the IBM.Data.Informix.IfxType prefix.
                if (type.IndexOf("BIT") != -1)
                {
                    if (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)
                        return "LongVarBinary";
                }
                else
                {
                    if (type.IndexOf(SQL_TYPE_VARCHAR) != -1 || type.IndexOf(SQL_TYPE_CHAR_VARYING) != -1 || type.IndexOf(SQL_TYPE_CHAR2_VARYING) != -1)
                        return "LongVarChar";
                    if (type.IndexOf(SQL_TYPE_VARGRAPHIC) != -1)
                        return "LongVarGraphic";
                }
            }
            // Unlike the enum version, a name starting with the CHAR constant returns "Binary"
            // before the varying prefixes are tried.
            if (type.IndexOf("BIT") != -1)
            {
                if (type.StartsWith(SQL_TYPE_CHAR) || type.StartsWith(SQL_TYPE_CHARACTER))
                    return "Binary";
                if (type.StartsWith(SQL_TYPE_VARCHAR) || type.StartsWith(SQL_TYPE_CHAR_VARYING) || type.StartsWith(SQL_TYPE_CHAR2_VARYING))
                    return "VarBinary";
            }

            //default value
            return null;
        }

        /// <summary>
        /// Copies nineteen attributes from this object onto vsdt through vsdt's property setters,
        /// then returns vsdt itself. The type name is not copied, so the target keeps its own Type.
        /// If vsdt is null or not a VSDataTypeIfx, nothing is copied and vsdt is returned
        /// unchanged.
        /// </summary>
        public override VSDataType CopyAllAttributes(VSDataType vsdt)
        {
            VSDataTypeIfx target = vsdt as VSDataTypeIfx;
            if (null != target)
            {
                target.ASCIISchema = ASCIISchema;
                target.CCSID = CCSID;
                target.CCSIDLength = CCSIDLength;
                target.DefaultSchema = DefaultSchema;
                target.DefaultValue = DefaultValue;
                target.EBCDICSchema = EBCDICSchema;
                target.DataTypeSchema = DataTypeSchema;
                target.ForBitData = ForBitData;
                target.ForMixedData = ForMixedData;
                target.ForSBCSData = ForSBCSData;
                target.Length = Length;
                target.NoCharSubType = NoCharSubType;
                target.Precision = Precision;
                target.Scale = Scale;
                target.Unit = Unit;
                target.ReserveForNVarchar = ReserveForNVarchar;
                target.StartIndexForSerial = StartIndexForSerial;
                // Both string attributes go through the target's setters, so their values pass
                // through db2i.GetPureString again on the way in.
                target.StorageForTextByte = StorageForTextByte;
                target.TimeQualifierForDateTime = TimeQualifierForDateTime;
            }
            return vsdt;
        }

        /// <summary>
        /// Create the XML node trees as a child node in the specified XmlNode object.
        /// </summary>
        /// <param name="root">The specified XmlNode specified.</param>
        public override void ToXML(XmlNode root)
        {
            // Appends one DB2_DATA_TYPE_SPECIFICS element under root, with one child per
            // attribute. The element names and order match what GetXML writes. root.OwnerDocument
            // must be non-null; it is null for an XmlDocument itself, so root has to be a node
            // inside a document.
            XmlNode parent, child;
            parent = root.OwnerDocument.CreateNode(XmlNodeType.Element, "DB2_DATA_TYPE_SPECIFICS", "");
            root.AppendChild(parent);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "TYPENAME", "");
            child.InnerText = Type;
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "LENGTH", "");
            child.InnerText = m_length.ToString();
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "PRECISION", "");
            child.InnerText = m_precision.ToString();
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "SCALE", "");
            child.InnerText = m_scale.ToString();
            parent.AppendChild(child);
            // UNIT is the only optional element. It is written only when m_unit is non-null, and
            // InitializeClassFields leaves m_unit null, so a reader must accept a missing UNIT.
            if (null != m_unit)
            {
                child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "UNIT", "");
                child.InnerText = m_unit;
                parent.AppendChild(child);
            }

            // ForBitData is written with bool.ToString, which gives "True" or "False".
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_BIT_DATA", "");
            child.InnerText = ForBitData.ToString();
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_SBCS_DATA", "");
            child.InnerText = ForSBCSData.ToString();
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "FOR_MIXED_DATA", "");
            child.InnerText = ForMixedData.ToString();
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "EBCDIC_SCHEMA", "");
            child.InnerText = EBCDICSchema.ToString();
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "ASCII_SCHEMA", "");
            child.InnerText = ASCIISchema.ToString();
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "DATA_TYPE_SCHEMA", "");
            child.InnerText = DataTypeSchema;
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "CCSID", "");
            child.InnerText = CCSID.ToString();
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "CCSID_LENGTH", "");
            child.InnerText = CCSIDLength.ToString();
            parent.AppendChild(child);
            // The four Informix attributes come last, in the order RESERVE, STORAGE, STARTINDEX,
            // TIMEQUALIFIER. STORAGE and TIMEQUALIFIER hold the stored strings, which are "" by
            // default.
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "RESERVE", "");
            child.InnerText = ReserveForNVarchar.ToString();
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "STORAGE", "");
            child.InnerText = StorageForTextByte;
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "STARTINDEX", "");
            child.InnerText = StartIndexForSerial.ToString();
            parent.AppendChild(child);
            child = root.OwnerDocument.CreateNode(XmlNodeType.Element, "TIMEQUALIFIER", "");
            child.InnerText = TimeQualifierForDateTime;
            parent.AppendChild(child);
        }

        /// <summary>
        /// Get the XML string to a XmlTextWriter object.
        /// </summary>
        /// <param name="writer">The specified XmlTextWriter object used for output.</param>
        public override void GetXML(XmlTextWriter writer)
        {
            // Streams the same element sequence as ToXML straight to writer. The caller owns the
            // writer and any enclosing elements, and the closing WriteEndElement must stay paired
            // with this start.
            writer.WriteStartElement("DB2_DATA_TYPE_SPECIFICS");
            writer.WriteElementString("TYPENAME", Type);
            writer.WriteElementString("LENGTH", m_length.ToString());
            writer.WriteElementString("PRECISION", m_precision.ToString());
            writer.WriteElementString("SCALE", m_scale.ToString());
            // UNIT is skipped when m_unit is null, as in ToXML.
            if (null != m_unit)
            {
                writer.WriteElementString("UNIT", m_unit);
            }

            writer.WriteElementString("FOR_BIT_DATA", ForBitData.ToString());
            writer.WriteElementString("FOR_SBCS_DATA", ForSBCSData.ToString());
            writer.WriteElementString("FOR_MIXED_DATA", ForMixedData.ToString());
            writer.WriteElementString("EBCDIC_SCHEMA", EBCDICSchema.ToString());
            writer.WriteElementString("ASCII_SCHEMA", ASCIISchema.ToString());
            writer.WriteElementString("DATA_TYPE_SCHEMA", DataTypeSchema);
            writer.WriteElementString("CCSID", CCSID.ToString());
            writer.WriteElementString("CCSID_LENGTH", CCSIDLength.ToString());
            writer.WriteElementString("RESERVE", ReserveForNVarchar.ToString());
            writer.WriteElementString("STORAGE", StorageForTextByte);
            writer.WriteElementString("STARTINDEX", StartIndexForSerial.ToString());
            writer.WriteElementString("TIMEQUALIFIER", TimeQualifierForDateTime);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Instantiate the class fields.
        /// </summary>
        /// <param name="type">The basic type of the data type.</param>
        private void InitializeClassFields(String type)
        {
			// Sets the Informix fields to their defaults: reserve 0, serial start index 1, and
			// empty storage and time-qualifier strings. All three constructors call this after the
			// base constructor has run.
			this.m_reserve = 0;
			this.m_startIndex = 1;
			this.m_storage = "";
			this.m_timeQualifier = "";
			// Both values are static, so each construction of a VSDataTypeIfx sets the
			// process-wide default VARCHAR and CHARACTER lengths to 255 and 32672, replacing any
			// earlier value.
			VSDataType.SQL_DEFAULT_VARCHAR_LENGTH = 255;
			VSDataType.SQL_DEFAULT_CHARACTER_LENGTH = 32672;

            // m_utility is shared static state. It is created once, as a plain VSDataTypeDB2
            // rather than a VSDataTypeIfx, and later constructions leave an existing instance
            // alone.
            if (null == VSDataType.m_utility)
            {
                VSDataType.m_utility = new VSDataTypeDB2();
            }

			// Uses the same null default and trim/upper-case normalization as the lookup methods,
			// so m_type is stored upper-cased here.
			if (null == type)
				type = VSDataType.SQL_DEFAULT_TYPE;
			m_type = type.Trim().ToUpper();
			// Length, scale and precision start at 0 and the unit at null, which keeps UNIT out of
			// the XML. The default value is the literal string "NULL", not a null reference.
			m_length = 0;
			m_scale = 0;
			m_precision = 0;
			m_unit = null;
			m_defaultValue = "NULL";
			// Maximum length and CCSID length start as SQL_NOT_APPLICABLE, and the CCSID flag
			// starts false.
			m_maxLength = VSDataType.SQL_NOT_APPLICABLE;
			m_CCSID = false;
			m_CCSIDLength = VSDataType.SQL_NOT_APPLICABLE;
			NoCharSubType = true;
			DefaultSchema = true;
            // Each instance gets its own new compatible-type and promotional-type lists, so
            // instances never share them.
            m_compatibleDataTypes = new SortedList();
            m_PromotionalDataTypes = new SortedList();
        }

        /// <summary>
        /// Property for Storage.
        /// </summary>
        public override string StorageForTextByte
        {
            get
            {
                return m_storage;
            }
            set
            {
                // The setter stores the result of db2i.GetPureString(value), not value itself, so
                // a later read can differ from what was assigned. The getter returns the stored
                // string unchanged.
                m_storage = db2i.GetPureString(value);
            }
        }

        /// <summary>
        /// Property for TimeQualifier.
        /// </summary>
        public override string TimeQualifierForDateTime
        {
            get
            {
                return m_timeQualifier;
            }
            set
            {
                // Passes through db2i.GetPureString just as StorageForTextByte does. The stored
                // result is what _AreTypesTheSame compares and what the XML writers emit.
                m_timeQualifier = db2i.GetPureString(value);
            }
        }

        /// <summary>
        /// Property for Reserve.
        /// </summary>
        public override int ReserveForNVarchar
        {
            get
            {
                return m_reserve;
            }
            set
            {
                // Stored exactly as given, with no range check.
                m_reserve = value;
            }
        }

        /// <summary>
        /// Property for StartIndex
        /// </summary>
        public override int StartIndexForSerial
        {
            get
            {
                return m_startIndex;
            }
            set
            {
                // Stored exactly as given; InitializeClassFields sets the default to 1.
                m_startIndex = value;
            }
        }	
	}
}
