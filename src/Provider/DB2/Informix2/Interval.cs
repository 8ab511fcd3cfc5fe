/*
 * Describes Informix column data types (interval, boolean, blob, clob and double precision), each
 * as a subclass of a base type descriptor. Each constructor sets the type code and, where the type
 * needs them, a length, unit, default value and maximum. It then rebuilds two inherited sorted
 * lists: the types this one is compatible with and the types it can be promoted to. ConvertValue
 * turns entered text into the value a parameter carries, ConvertToString turns blob and clob
 * parameter values back into text, and GetFormalDecl builds the declaration text with an optional
 * tab-separated DEFAULT clause.
 */
using System;
using System.Collections;
using System.Text;
using IBM.Data.Tools.DataType.Common;
using System.ComponentModel;
using IBM.Data.Tools.Extension.Common;
using System.Collections.Generic;
using System.Resources;

namespace IBM.Data.Tools.Provider.DB2.Informix2
{
	public class IBMIfxInterval : VSDataTypeIfx
	{
		public IBMIfxInterval()
		{
            m_type = VSDataType.SQL_TYPE_INTERVAL;
            // Each reset method clears and refills the inherited list and returns that same
            // instance, so this assignment keeps the existing object; the field must already hold
            // a list when the constructor body runs.
            m_compatibleDataTypes=ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes=ReSetPromotionalDataTypeList();
		}

		public override SortedList ReSetPromotionalDataTypeList()
		{
            // Clearing first lets the method run more than once without SortedList.Add throwing on
            // a duplicate key.
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.SQL_TYPE_INTERVAL);
			return m_PromotionalDataTypes;

		}
		public override SortedList ReSetCompatibilityDataTypeList()
		{
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_INTERVAL, VSDataType.SQL_TYPE_INTERVAL);
			return m_compatibleDataTypes;
		}
		public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
		{
			// With a qualifier such as DAY TO SECOND, this gives the type name, a space and the
			// qualifier, and a default is then appended as tab, DEFAULT, tab, value.
			string formalDecl=Type+" "+TimeQualifierForDateTime;
			if(includeDefValue)
			{
				formalDecl +="\tDEFAULT\t"+ DefaultValue;
			}
			return formalDecl;

		}
	}


    public class IBMIfxBoolean : VSDataTypeIfx
    {
        public IBMIfxBoolean()
        {
            m_type = VSDataType.SQL_TYPE_BOOLEAN;
            m_compatibleDataTypes = ReSetCompatibilityDataTypeList();
            m_PromotionalDataTypes = ReSetPromotionalDataTypeList();

        }

        public override SortedList ReSetPromotionalDataTypeList()
        {
            m_PromotionalDataTypes.Clear();
            m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.SQL_TYPE_BOOLEAN);
            return m_PromotionalDataTypes;
        }
        public override SortedList ReSetCompatibilityDataTypeList()
        {
            m_compatibleDataTypes.Clear();
            m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BOOLEAN, VSDataType.SQL_TYPE_BOOLEAN);
            return m_compatibleDataTypes;
        }
    }
	public class IBMDB2Blob: IBMBitClass
	{
		public IBMDB2Blob()
		{
            // When a clob is built, its constructor runs after this one and overwrites each of
            // these fields.
            m_type = VSDataType.SQL_TYPE_BLOB;
            m_length = VSDataType.SQL_DEFAULT_BLOB_LENGTH;
            m_unit = VSDataType.SQL_DEFAULT_BLOB_UNIT;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_BLOB;
            m_maxLength = VSDataType.MAX_BLOB_LENGTH;
			// For a clob, this virtual call already reaches the clob override, and the clob
			// constructor then rebuilds the list once more.
			m_compatibleDataTypes=ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes=ReSetPromotionalDataTypeList();
		}

		public override object ConvertValue(string val)
		{
			try
			{
                // Each character becomes its UTF-8 bytes, so "é" gives two bytes; a null string
                // throws inside GetBytes and ends as a null result.
                return UTF8Encoding.UTF8.GetBytes(val);
			}
			catch(Exception e)
			{

			}
			return null;
		}

		public override string ConvertToString(System.Data.Common.DbParameter dbParam)
		{
			IBM.Data.Informix.IfxParameter ifxParam=dbParam as IBM.Data.Informix.IfxParameter;
			// A missing value and a database null both come back as null rather than as empty
			// text.
			if(ifxParam.Value==null)
				return null;
			if(ifxParam.Value.Equals(DBNull.Value))
				return null;
			// A clob inherits this method, and its value is text already.
			if(ifxParam.Value is string)
				return (string)ifxParam.Value;
            // Any other value is treated as a byte array and decoded as UTF-8, the reverse of
            // ConvertValue, so text stored through ConvertValue reads back unchanged.
            return UTF8Encoding.UTF8.GetString((Byte[])ifxParam.Value);
		}
		public override SortedList ReSetPromotionalDataTypeList()
		{
			m_PromotionalDataTypes.Clear();
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);
			return m_PromotionalDataTypes;

		}
		public override SortedList ReSetCompatibilityDataTypeList()
		{
			m_compatibleDataTypes.Clear();
			// A blob accepts the character, graphic and large-object types as compatible, but only
			// promotes to itself.
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, VSDataType.SQL_TYPE_GRAPHIC);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, VSDataType.SQL_TYPE_VARGRAPHIC);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DBCLOB, VSDataType.SQL_TYPE_DBCLOB);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_BLOB, VSDataType.SQL_TYPE_BLOB);
			return m_compatibleDataTypes;
		}
		public override string GetFormalDecl(bool excludeExtra, bool includeDefValue)
		{
			
			string formalDecl=Type;
			// The base supplies the extra declaration parts, chosen by excludeExtra, which sit
			// between the type name and any DEFAULT clause.
			formalDecl +=GetTheExtraDeclParts(excludeExtra);
			if(includeDefValue)
			{
				formalDecl +="\tDEFAULT\t"+ DefaultValue;
			}
			return formalDecl;
		}
	}
	/// <summary>
	/// Inherits ConvertToString from the blob class, which hands a text value back as it is and
	/// decodes a byte array as UTF-8.
	/// </summary>
	public class IBMDB2Clob: IBMDB2Blob
	{
		public IBMDB2Clob()
		{
						m_type = VSDataType.SQL_TYPE_CLOB;
            m_length = VSDataType.SQL_DEFAULT_CLOB_LENGTH;
            m_unit = VSDataType.SQL_DEFAULT_CLOB_UNIT;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_CLOB;
            m_maxLength = VSDataType.MAX_CLOB_LENGTH;
			m_compatibleDataTypes=ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes=ReSetPromotionalDataTypeList();
		}
		public override object ConvertValue(string val)
		{
			try
			{
                // Clob values stay as text, so the string is passed through without the UTF-8 step
                // the blob uses.
                return val;
			}
			catch(Exception e)
			{
			}
			return null;
		}
		public override SortedList ReSetPromotionalDataTypeList()
		{
			m_PromotionalDataTypes.Clear();
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
			return m_PromotionalDataTypes;

		}
		public override SortedList ReSetCompatibilityDataTypeList()
		{
			m_compatibleDataTypes.Clear();
			// Unlike the blob list, this one leaves out the graphic types and blob and adds
			// LONGVARCHAR.
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CHARACTER, VSDataType.SQL_TYPE_CHARACTER);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_CLOB, VSDataType.SQL_TYPE_CLOB);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_VARCHAR, VSDataType.SQL_TYPE_VARCHAR);
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_LONGVARCHAR, VSDataType.SQL_TYPE_LONGVARCHAR);
			return m_compatibleDataTypes;
		}
	}
	public class IBMIfxDoublePrecision : VSDataTypeIfx
	{
		public IBMIfxDoublePrecision()
		{
            m_type = VSDataType.SQL_TYPE_DOUBLE_PRECISION;
            m_length = VSDataType.SQL_DEFAULT_DOUBLE_LENGTH;
            m_defaultValue = VSDataType.SQL_DEFAULT_VALUE_DOUBLE;
			m_compatibleDataTypes=ReSetCompatibilityDataTypeList();
			m_PromotionalDataTypes=ReSetPromotionalDataTypeList();
		}
  
		public override object ConvertValue(string val)
		{
			try
			{
                // Parses with the current culture; text that does not parse, such as "abc", lands
                // in the catch and yields null, while a null string gives 0.
                return Convert.ToDouble(val);
			}
			catch(Exception e)
			{
			}
			return null;
		}
		public override SortedList ReSetPromotionalDataTypeList()
		{
			m_PromotionalDataTypes.Clear();
			m_PromotionalDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE_PRECISION, VSDataType.SQL_TYPE_DOUBLE_PRECISION);
			return m_PromotionalDataTypes;

		}
		public override SortedList ReSetCompatibilityDataTypeList()
		{
			m_compatibleDataTypes.Clear();
			m_compatibleDataTypes.Add(VSDataType.SQL_TYPE_DOUBLE_PRECISION, VSDataType.SQL_TYPE_DOUBLE_PRECISION);
			return m_compatibleDataTypes;
		}
	}
}
