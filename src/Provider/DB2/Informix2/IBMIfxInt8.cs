/*
 * Models an Informix INT8 column type: the constructor sets its type code and resets the
 * compatible and promotional lists so each maps INT8 only to itself. GetFormalDecl is not
 * overridden, so declaration text comes from the base class.
 */
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    public class IBMIfxInt8 : VSDataTypeIfx
    {
        public IBMIfxInt8()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_INT8;

            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override System.Collections.SortedList ReSetPromotionalDataTypeList()
        {
            // Clearing first means a repeat call does not throw on a duplicate key.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_INT8, VSDataType.SQL_TYPE_INT8);
            return m_PromotionalDataTypes;
        }

        public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INT8, VSDataType.SQL_TYPE_INT8);
            return m_compatibleDataTypes;
        }
    }
}
