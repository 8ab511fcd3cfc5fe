/*
 * Models two Informix national character types, NCHAR and NVARCHAR. Each constructor sets its type
 * code and narrows the compatible and promotional lists to that one type. NCHAR always prints its
 * length. NVARCHAR prints length with ReserveForNVarchar only when a length of at least 1 is set.
 * Both can append a tab-separated DEFAULT clause.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    public class IBMIfxNChar : VSDataTypeIfx
    {
        public IBMIfxNChar()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_NCHAR;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            // The ReSet calls return the same list objects already in the fields, so these
            // assignments refill rather than replace them.
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override System.Collections.SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.SQL_TYPE_NCHAR);
            return m_PromotionalDataTypes;
        }

        public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_NCHAR, VSDataType.SQL_TYPE_NCHAR);
            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            // Length is printed even when 0; length 10 gives Type + " ( 10 )".
            string result = this.Type + " ( " + this.Length + " )";
            if (includeDefValue)
            {
                result = result + "\tDEFAULT\t" + this.DefaultValue;
            }
            return result;
        }
    }

    public class IBMIfxNVarchar : VSDataTypeIfx
    {
        public IBMIfxNVarchar()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_NVARCHAR;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override System.Collections.SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.SQL_TYPE_NVARCHAR);
            return m_PromotionalDataTypes;
        }

        public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_NVARCHAR, VSDataType.SQL_TYPE_NVARCHAR);
            return m_compatibleDataTypes;
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string result;
            // A length of 0 or less drops the parentheses entirely, so ReserveForNVarchar is not
            // printed either.
            if (this.Length < 1)
            {
                result = this.Type;
            }
            else
            {
                // Length 100 with ReserveForNVarchar 20 gives Type + " ( 100,20 )".
                result = this.Type + " ( " + this.Length + "," + this.ReserveForNVarchar + " )";
            }

            if (includeDefValue)
            {
                result = result + "\tDEFAULT\t" + this.DefaultValue;
            }
            return result;
        }
    }
}
