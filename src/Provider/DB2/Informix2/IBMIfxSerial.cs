/*
 * Models an Informix SERIAL column type whose compatible and promotional lists hold only SERIAL.
 * GetFormalDecl writes Type and adds a start value in parentheses when one above zero is set. It
 * never adds a DEFAULT clause.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    public class IBMIfxSerial : VSDataTypeIfx
    {
        public IBMIfxSerial()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_SERIAL;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override System.Collections.SortedList ReSetPromotionalDataTypeList()
        {
            // Clearing before Add keeps a repeat call from throwing on the existing key.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.SQL_TYPE_SERIAL);
            return m_PromotionalDataTypes;
        }

        public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_SERIAL, VSDataType.SQL_TYPE_SERIAL);
            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string result;
            // Zero or negative start values are left out; a start value of 100 gives Type + " (
            // 100 )".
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
