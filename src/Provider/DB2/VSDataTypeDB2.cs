using System;
using System.Collections;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2.Informix2;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// The DB2 family of data types: its factory creates the IBMDB2* classes, and its types promote
    /// along the DB2 promotion chains.
    /// </summary>
    public class VSDataTypeDB2 : VSDataType
    {
        /// <summary>
        /// DB2 promotion chains: a type promotes to itself and the types after it in its chain, and
        /// is compatible with every type of its chain.
        /// </summary>
        private static readonly string[][] PromotionChains = new string[][]
        {
            new string[] { SQL_TYPE_SMALLINIT, SQL_TYPE_INTEGER, SQL_TYPE_BIGINT, SQL_TYPE_DECIMAL, SQL_TYPE_REAL, SQL_TYPE_DOUBLE },
            new string[] { SQL_TYPE_CHARACTER, SQL_TYPE_VARCHAR, SQL_TYPE_LONGVARCHAR, SQL_TYPE_CLOB },
            new string[] { SQL_TYPE_GRAPHIC, SQL_TYPE_VARGRAPHIC, SQL_TYPE_LONGVARGRAPHIC, SQL_TYPE_DBCLOB },
            new string[] { SQL_TYPE_BINARY, SQL_TYPE_VARBINARY, SQL_TYPE_BLOB },
        };

        public VSDataTypeDB2()
        {
        }

        /// <summary>The data type of a DB2-family connection.</summary>
        public VSDataTypeDB2(VSConnection vsConn)
            : base(vsConn)
        {
        }

        /// <summary>
        /// Creates the DB2 class of a type name (trimmed and upper-cased; null gives the default
        /// type). BINARY and LONG VARBINARY are CHARACTER and LONG VARCHAR with ForBitData; an
        /// unknown name gives a generic type of that name.
        /// </summary>
        public override VSDataType _ClassFactory(string type)
        {
            if (null == type)
                type = SQL_DEFAULT_TYPE;
            type = type.Trim().ToUpper();

            switch (type)
            {
                case SQL_TYPE_BIGINT:
                    return new IBMDB2BigInit();
                case SQL_TYPE_INTEGER:
                case SQL_TYPE_INT:
                    return new IBMDB2Integer();
                case SQL_TYPE_IDENTITY:
                    return new IBMDB2Identity();
                case SQL_TYPE_SMALLINIT:
                    return new IBMDB2SmallInit();
                case SQL_TYPE_CLOB:
                    return new IBMDB2Clob();
                case SQL_TYPE_BLOB:
                    return new IBMDB2Blob();
                case SQL_TYPE_DBCLOB:
                    return new IBMDB2DBClob();
                case SQL_TYPE_CHARACTER:
                case SQL_TYPE_CHAR:
                    return new IBMDB2Character();
                case SQL_TYPE_VARCHAR:
                case SQL_TYPE_CHAR_VARYING:
                case SQL_TYPE_CHAR2_VARYING:
                    return new IBMDB2VarChar();
                case SQL_TYPE_LONGVARCHAR:
                    return new IBMDB2LongVarChar();
                case SQL_TYPE_LONGVARGRAPHIC:
                    return new IBMDB2LongVarGraphic();
                case SQL_TYPE_BINARY:
                    VSDataTypeDB2 bin = new IBMDB2Character();
                    bin.ForBitData = true;
                    return bin;
                case SQL_TYPE_VARBINARY:
                    return new IBMDB2Varbinary();
                case SQL_TYPE_LONGVARBINARY:
                    VSDataTypeDB2 longBin = new IBMDB2LongVarChar();
                    longBin.ForBitData = true;
                    return longBin;
                case SQL_TYPE_GRAPHIC:
                    return new IBMDB2Graphic();
                case SQL_TYPE_VARGRAPHIC:
                    return new IBMDB2VarGraphic();
                case SQL_TYPE_DECIMAL:
                case SQL_TYPE_DEC:
                    return new IBMDB2Decimal();
                case SQL_TYPE_NUMERIC:
                    return new IBMDB2Numeric();
                case SQL_TYPE_DATALINK:
                    return new IBMDB2Datalink();
                case SQL_TYPE_FLOAT:
                    return new IBMDB2Float();
                case SQL_TYPE_DECFLOAT:
                    return new IBMDB2DecFloat();
                case SQL_TYPE_DATE:
                    return new IBMDB2Date();
                case SQL_TYPE_TIME:
                    return new IBMDB2Time();
                case SQL_TYPE_TIMESTAMP:
                case SQL_TYPE_TIMESTMP:
                    return new IBMDB2TimeStamp();
                case SQL_TYPE_REAL:
                    return new IBMDB2Real();
                case SQL_TYPE_DOUBLE:
                case SQL_TYPE_DOUBLE_PRECISION:
                    return new IBMDB2Double();
                case SQL_TYPE_ROWID:
                    return new IBMDB2RowId();
                case SQL_TYPE_SPECIAL_USER_DEFINED:
                    return new IBMDB2SpecialUDT();
                default:
                    return base._ClassFactory(type);
            }
        }

        /// <summary>The chain holding this type, or null.</summary>
        private string[] FindChain()
        {
            foreach (string[] chain in PromotionChains)
            {
                if (Array.IndexOf(chain, m_type) >= 0)
                    return chain;
            }
            return null;
        }

        /// <summary>This type and the types after it in its promotion chain.</summary>
        public override SortedList ReSetPromotionalDataTypeList()
        {
            string[] chain = FindChain();
            if (chain == null)
                return base.ReSetPromotionalDataTypeList();
            m_PromotionalDataTypes.Clear();
            for (int i = Array.IndexOf(chain, m_type); i < chain.Length; i++)
                m_PromotionalDataTypes.Add(chain[i], chain[i]);
            return m_PromotionalDataTypes;
        }

        /// <summary>Every type of this type's promotion chain.</summary>
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            string[] chain = FindChain();
            if (chain == null)
                return base.ReSetCompatibilityDataTypeList();
            m_compatibleDataTypes.Clear();
            foreach (string name in chain)
                m_compatibleDataTypes.Add(name, name);
            return m_compatibleDataTypes;
        }
    }
}
