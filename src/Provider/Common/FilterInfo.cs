using System;
using System.Collections.Generic;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// The user's filter on a connection's objects: LIKE patterns for the schema and the name,
    /// and whether system schemas are left out.
    /// </summary>
    public class FilterInfo
    {
        /// <summary>LIKE pattern the object's schema must match; null or empty for any schema.</summary>
        public string SchemaPattern { get; set; }

        /// <summary>LIKE pattern the object's name must match; null or empty for any name.</summary>
        public string NamePattern { get; set; }

        public bool ExcludeSystemSchemas { get; set; }

        /// <summary>
        /// The filter as an SQL condition on the two columns, with no leading keyword, for
        /// example TRIM(trailing ' ' from owner) LIKE 'inf%'; empty when nothing is filtered.
        /// </summary>
        public string GetFilterString(string schemaColumn, string nameColumn)
        {
            return GetFilterString(schemaColumn, nameColumn, false);
        }

        /// <summary>
        /// As GetFilterString(schemaColumn, nameColumn), with " AND " before a non-empty condition
        /// when prefixWithAnd is set, so that it can follow other conditions.
        /// </summary>
        public string GetFilterString(string schemaColumn, string nameColumn, bool prefixWithAnd)
        {
            List<string> terms = new List<string>();
            if (!string.IsNullOrEmpty(SchemaPattern))
                terms.Add(Like(schemaColumn, SchemaPattern));
            if (!string.IsNullOrEmpty(NamePattern))
                terms.Add(Like(nameColumn, NamePattern));
            if (terms.Count == 0)
                return "";
            string condition = string.Join(" AND ", terms.ToArray());
            return prefixWithAnd ? " AND " + condition + " " : condition + " ";
        }

        /// <summary>
        /// The callers splice the condition into their SQL text, so the user's pattern becomes a
        /// literal with its single quotes doubled; trailing blanks of fixed-width columns are
        /// trimmed before matching.
        /// </summary>
        private static string Like(string column, string pattern)
        {
            return "TRIM(trailing ' ' from " + column + ") LIKE '" + pattern.Replace("'", "''") + "'";
        }
    }
}
