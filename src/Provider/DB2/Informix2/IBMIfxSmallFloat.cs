/*
 * Models an Informix SMALLFLOAT column type. The constructor sets its type code and resets the
 * compatible and promotional lists so each holds a single SMALLFLOAT entry mapped to itself.
 * Declaration text is inherited from the base class.
 */
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    public class IBMIfxSmallFloat : VSDataTypeIfx
    {
        public IBMIfxSmallFloat()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_SMALLFLOAT;

            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override System.Collections.SortedList ReSetPromotionalDataTypeList()
        {
            // Clear comes first so that Add does not throw on a duplicate key when the list is
            // reset again.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.SQL_TYPE_SMALLFLOAT);
            return m_PromotionalDataTypes;
        }

        public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SMALLFLOAT, VSDataType.SQL_TYPE_SMALLFLOAT);
            return m_compatibleDataTypes;
        }
    }
}
