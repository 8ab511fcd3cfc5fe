/*
 * Models an Informix DATETIME column type with a preset default value. Its compatible and
 * promotional lists each hold only DATETIME. GetFormalDecl joins Type with the time qualifier and
 * adds a tab-separated DEFAULT clause on request.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    public class IBMIfxDateTime : VSDataTypeIfx
    {
        public IBMIfxDateTime()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_DATETIME;
            m_defaultValue = VSDataType.SQL_DEFAULT_IDS_VALUE_DATETIME;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override System.Collections.SortedList ReSetPromotionalDataTypeList()
        {
            // Clearing before Add stops a repeat call from hitting SortedList's duplicate-key
            // exception, and leaves exactly one entry.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.SQL_TYPE_DATETIME);
            return m_PromotionalDataTypes;
        }

        public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DATETIME, VSDataType.SQL_TYPE_DATETIME);
            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // The qualifier always follows a single space, so an empty qualifier leaves a trailing
            // space after Type.
            string result = this.Type + " " + this.TimeQualifierForDateTime;
            if (includeDefValue)
            {
                result = result + "\tDEFAULT\t" + this.DefaultValue;
            }
            return result;
        }
    }
}
