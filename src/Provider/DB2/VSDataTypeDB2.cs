using System;
using System.Collections;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// The DB2 family of data types, the base of the Informix data type: its types promote along
    /// the DB2 promotion chains.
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
