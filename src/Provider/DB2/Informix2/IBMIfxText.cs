/*
 * Models an Informix TEXT column type. The constructor limits the compatible and promotional lists
 * to TEXT. GetFormalDecl builds Type, then an optional " IN" storage clause, then an optional
 * tab-separated DEFAULT clause.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    public class IBMIfxText : VSDataTypeIfx
    {
        public IBMIfxText()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_TEXT;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override System.Collections.SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.SQL_TYPE_TEXT);
            return m_PromotionalDataTypes;
        }

        public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_TEXT, VSDataType.SQL_TYPE_TEXT);
            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string result = this.Type;
            // The null check comes first so Trim is never called on null; whitespace-only storage
            // such as "  " yields the bare Type.
            if (this.StorageForTextByte != null && this.StorageForTextByte.Trim().Length > 0)
            {
                result = this.Type + " IN " + this.StorageForTextByte;
            }
            if (includeDefValue)
            {
                // The DEFAULT clause always follows any storage clause, as in Type + " IN
                // sp1\tDEFAULT\t" + DefaultValue.
                result = result + "\tDEFAULT\t" + this.DefaultValue;
            }
            return result;
        }
    }
}
