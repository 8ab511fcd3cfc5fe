/*
 * Models an Informix BYTE column type. The constructor sets the type code and narrows both the
 * compatible and promotional lists to BYTE alone. GetFormalDecl then builds the declaration text
 * from Type, an optional storage name and an optional default.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    public class IBMIfxByte : VSDataTypeIfx
    {
        public IBMIfxByte()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_BYTE;
            // Each ReSet method clears and refills the list already held in the field, then
            // returns that same object. The base constructor must therefore have created the list
            // before this point.
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override System.Collections.SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.SQL_TYPE_BYTE);
            return m_PromotionalDataTypes;
        }

        public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BYTE, VSDataType.SQL_TYPE_BYTE);
            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string result = this.Type;
            // Whitespace-only storage counts as none; a storage name sp1 gives Type + " IN sp1".
            if (this.StorageForTextByte != null && this.StorageForTextByte.Trim().Length > 0)
            {
                result = this.Type + " IN " + this.StorageForTextByte;
            }
            if (includeDefValue)
            {
                result = result + "\tDEFAULT\t" + this.DefaultValue;
            }
            return result;
        }
    }
}
