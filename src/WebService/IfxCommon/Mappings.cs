/*
 * Translates a .NET type's short name into a database column type name through a fixed string
 * switch that keeps no state.
 */
using Informix = IBM.Data.Informix;
using System;


namespace IBM.Data.Tools.WebService.IfxCommon
{
    public static class Mappings
    {

        /// <summary>
        /// Matching is exact and case-sensitive, so "Byte[]" matches typeof(byte[]).Name, while
        /// "string" or "System.String" fall through to the default.
        /// </summary>
        public static  string dotNetToDB2(string typeName)
        {
            switch (typeName)
            {
                case "String":
                    return "VARCHAR";
                case "DateTime":
                    return "DATE";
                case "TimeSpan":
                    return "TIME";
                case "Int32":
                    return "INTEGER";
                case "Int16":
                    return "SMALLINT";
                case "Int64":
                    return "BIGINT";
                case "Decimal":
                    return "DECIMAL";
                case "Double":
                    return "DOUBLE";
                case "Single":
                     return "SINGLE";
                case "Byte[]":
                    return "BLOB";
                case "Xml":
                    return "XML";
                // Unlisted names and a null argument land here and become VARCHAR instead of being
                // rejected.
                default:
                    return "VARCHAR";
            }

        }
    }
}
