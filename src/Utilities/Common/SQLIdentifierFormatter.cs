using System;
using System.Text.RegularExpressions;

namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// Turns names between the form the catalog holds (model form) and the form written in SQL.
    /// IDS keeps undelimited identifiers in lower case; any other name is written delimited, in
    /// double quotes with inner double quotes doubled.
    /// </summary>
    public static class SQLIdentifierFormatter
    {
        private const string Quote = "\"";

        /// <summary>A name IDS reads back unchanged when it is written without quotes.</summary>
        private static readonly Regex RegularIdentifierIDS = new Regex(@"^[a-z_][a-z0-9_$]*$");

        /// <summary>
        /// The SQL form of a catalog name: a lower-case regular identifier as it is, any other
        /// name delimited. For example orders stays orders, Orders becomes "Orders".
        /// </summary>
        public static string FormatModelIdentifierIDS(string identifier)
        {
            if (identifier == null)
                return null;
            if (RegularIdentifierIDS.IsMatch(identifier))
                return identifier;
            return Quote + identifier.Replace(Quote, Quote + Quote) + Quote;
        }

        /// <summary>
        /// The catalog name that text typed by a user stands for: a delimited name loses its
        /// quotes and keeps its case; an undelimited one is trimmed and, read as an IDENTIFIER,
        /// folded to lower case (NameAsIs keeps it as written).
        /// </summary>
        public static string ParseUserIdentifier(string identifier, FormatFlags flags)
        {
            if (identifier == null)
                return null;
            string text = identifier.Trim();
            if (text.Length >= 2 && text.StartsWith(Quote) && text.EndsWith(Quote))
                return text.Substring(1, text.Length - 2).Replace(Quote + Quote, Quote);
            if ((flags & FormatFlags.IDENTIFIER) != 0 && (flags & FormatFlags.NameAsIs) == 0)
                return text.ToLowerInvariant();
            return text;
        }
    }
}
