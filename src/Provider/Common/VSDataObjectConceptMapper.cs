using System;
using System.Collections.Generic;

namespace IBM.Data.Tools.Provider.Common
{
	/// <summary>
	/// Maps data source values to the host's concepts.
	/// </summary>
	public class VSDataObjectConceptMapper
	{
		/// <summary>Data source type names and the .NET types their values come back as.</summary>
		private static readonly Dictionary<string, string> frameworkTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "SMALLINT", "System.Int16" },
			{ "INTEGER", "System.Int32" },
			{ "INT", "System.Int32" },
			{ "SERIAL", "System.Int32" },
			{ "BIGINT", "System.Int64" },
			{ "INT8", "System.Int64" },
			{ "SERIAL8", "System.Int64" },
			{ "BIGSERIAL", "System.Int64" },
			{ "DECIMAL", "System.Decimal" },
			{ "NUMERIC", "System.Decimal" },
			{ "MONEY", "System.Decimal" },
			{ "DECIMALFLOAT", "System.Decimal" },
			{ "SMALLFLOAT", "System.Single" },
			{ "REAL", "System.Single" },
			{ "FLOAT", "System.Double" },
			{ "DOUBLE", "System.Double" },
			{ "CHAR", "System.String" },
			{ "CHARACTER", "System.String" },
			{ "NCHAR", "System.String" },
			{ "VARCHAR", "System.String" },
			{ "NVARCHAR", "System.String" },
			{ "LVARCHAR", "System.String" },
			{ "LONGVARCHAR", "System.String" },
			{ "TEXT", "System.String" },
			{ "CLOB", "System.String" },
			{ "DBCLOB", "System.String" },
			{ "GRAPHIC", "System.String" },
			{ "VARGRAPHIC", "System.String" },
			{ "LONGVARGRAPHIC", "System.String" },
			{ "DATE", "System.DateTime" },
			{ "DATETIME", "System.DateTime" },
			{ "TIMESTAMP", "System.DateTime" },
			{ "TIME", "System.TimeSpan" },
			{ "INTERVAL", "System.TimeSpan" },
			{ "BOOLEAN", "System.Boolean" },
			{ "BYTE", "System.Byte[]" },
			{ "BLOB", "System.Byte[]" },
			{ "BINARY", "System.Byte[]" },
			{ "VARBINARY", "System.Byte[]" },
			{ "LONGVARBINARY", "System.Byte[]" },
		};

		/// <summary>
		/// For the FRAMEWORKDATATYPE concept, values[0] is a data source type name and the result the
		/// name of the .NET type its values come back as (System.Object for a name it does not know).
		/// typeName, the kind of object the values belong to, does not change the mapping.
		/// </summary>
		public object MapValuesToConcept(string typeName, string conceptName, object[] values)
		{
			if (conceptName != "FRAMEWORKDATATYPE")
			{
				throw new NotSupportedException("No mapping to the concept " + conceptName + ".");
			}

			string frameworkType;

			if (!frameworkTypes.TryGetValue(Convert.ToString(values[0]), out frameworkType))
			{
				frameworkType = "System.Object";
			}

			return frameworkType;
		}
	}
}
