/*
 * Models an Informix SERIAL8 column type, with compatible and promotional lists that each contain
 * SERIAL8 only. Its declaration is Type, followed by a start value in parentheses when
 * StartIndexForSerial is positive. No DEFAULT clause is ever written.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    public class IBMIfxSerial8 : VSDataTypeIfx
    {
        public IBMIfxSerial8()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_SERIAL8;
            // Both ReSet calls refill the lists already held in the fields and hand back the same
            // objects, so the lists must exist before this point.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override System.Collections.SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.SQL_TYPE_SERIAL8);
            return m_PromotionalDataTypes;
        }

        public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SERIAL8, VSDataType.SQL_TYPE_SERIAL8);
            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string result;
            // With StartIndexForSerial 1 the result is Type + " ( 1 )"; 0 or below yields just
            // Type.
            if (this.StartIndexForSerial <= 0)
            {
                result = this.Type;
            }
            else
            {
                result = this.Type + " ( " + this.StartIndexForSerial + " )";
            }
            return result;
        }
    }
}
