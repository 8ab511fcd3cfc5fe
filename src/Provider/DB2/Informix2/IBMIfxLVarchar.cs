/*
 * Models an Informix LVARCHAR column type whose compatible and promotional lists contain only
 * LVARCHAR. Its GetFormalDecl prints the length in parentheses plus an optional DEFAULT clause.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    public class IBMIfxLVarchar : VSDataTypeIfx
    {
        public IBMIfxLVarchar()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_LVARCHAR;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override System.Collections.SortedList  ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_LVARCHAR, VSDataType.SQL_TYPE_LVARCHAR);
            return m_PromotionalDataTypes;
        }

        public override System.Collections.SortedList  ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LVARCHAR, VSDataType.SQL_TYPE_LVARCHAR);
            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // Length is printed unconditionally, so a length of 2000 gives Type + " ( 2000 )" and
            // a length of 0 still gives " ( 0 )".
            string result = this.Type + " ( " + this.Length + " )";
            if (includeDefValue)
            {
                // DEFAULT is wrapped in tabs; a null DefaultValue concatenates as an empty string,
                // leaving a trailing tab.
                result = result + "\tDEFAULT\t" + this.DefaultValue;
            }
            return result;
        }
    }
}
