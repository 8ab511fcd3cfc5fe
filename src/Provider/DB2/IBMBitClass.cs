using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// Base of the DB2 types whose values are bytes (BLOB, and CLOB through it, VARBINARY). Its
    /// constructor leaves the type with empty compatibility and promotion lists for the derived
    /// type to refill.
    /// </summary>
    public class IBMBitClass : VSDataTypeDB2
    {
        public IBMBitClass()
        {
            m_compatibleDataTypes = new System.Collections.SortedList();
            m_PromotionalDataTypes = new System.Collections.SortedList();
        }
    }
}
