/*
 * Models an Informix MONEY column type with one-entry compatible and promotional lists. It
 * converts text to decimal, and both setters keep Scale no larger than Precision. GetFormalDecl
 * prints precision and scale only once Precision is at least 1.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    public class IBMIfxMoney : VSDataTypeIfx
    {
        public IBMIfxMoney()
            : base()
        {
            m_type = VSDataType.SQL_TYPE_MONEY;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();
        }

        public override System.Collections.SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.SQL_TYPE_MONEY);
            return m_PromotionalDataTypes;
        }

        public override System.Collections.SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_MONEY, VSDataType.SQL_TYPE_MONEY);
            return m_compatibleDataTypes;
        }

        public override object ConvertValue(string val)
        {
            object objVal;
            try
            {
                // Convert.ToDecimal follows the current culture, and a null string gives 0. Bad
                // format or overflow throws and becomes a null result: "12.50" gives 12.50 and
                // "abc" gives null.
                objVal = Convert.ToDecimal(val);
            }
            catch (Exception)
            {
                objVal = null;
            }
            return objVal;
        }

        public override int Precision
        {
            get
            {
                return m_precision;
            }
            set
            {
                this.m_precision = value;
                // Lowering precision below the current scale pulls scale down with it: precision 8
                // and scale 2, then Precision = 1, leaves scale 1.
                if (m_precision < m_scale)
                {
                    this.m_scale = this.m_precision;
                }
            }
        }

        public override int Scale
        {
            get
            {
                return m_scale;
            }
            set
            {
                // The clamp uses the precision at the time of the call, so set Precision before
                // Scale; with precision 8, Scale = 10 stores 8.
                if (value > m_precision)
                {
                    value = this.m_precision;
                }
                this.m_scale = value;
            }
        }

        public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
        {
            string result;

            // Precision 0 or below gives the bare Type; precision 8 with scale 2 gives Type + " (
            // 8,2 )".
            if (this.Precision < 1)
            {
                result = this.Type;
            }
            else
            {

                result = this.Type + " ( " + this.Precision + "," + this.Scale + " )";

            }


            if (includeDefValue)
            {
                result = result + "\tDEFAULT\t" + this.DefaultValue;
            }
            return result;
        }
    }
}
