// Stands in for Visual Studio's data designer extensibility API (DDEX): the converter between
// an object's identifier parts (schema, name, ...) and its text, with the base formatting that
// providers override: parts are quoted with double quotes and joined with dots.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.VisualStudio.Data.AdoDotNet
{
    /// <summary>Converts identifiers of data objects to and from strings.</summary>
    public class AdoDotNetObjectIdentifierConverter
    {
        private const char Quote = '"';
        private const char Separator = '.';

        public AdoDotNetObjectIdentifierConverter(DataConnection connection)
        {
        }

        /// <summary>Formats each part that is present, then builds the string from them.</summary>
        public string ConvertToString(string typeName, object[] identifier, DataObjectIdentifierFormat format)
        {
            if (identifier == null)
                throw new ArgumentNullException("identifier");
            bool withQuotes = (format & DataObjectIdentifierFormat.WithQuotes) != 0;
            string[] parts = new string[identifier.Length];
            for (int i = 0; i < identifier.Length; i++)
            {
                if (identifier[i] != null && !(identifier[i] is DBNull))
                    parts[i] = FormatPart(typeName, identifier[i], withQuotes);
            }
            return BuildString(typeName, parts, (format & DataObjectIdentifierFormat.ForDisplay) != 0);
        }

        /// <summary>Splits the string into parts and unformats each of them.</summary>
        public object[] ConvertToArray(string typeName, string identifier)
        {
            if (identifier == null)
                throw new ArgumentNullException("identifier");
            string[] parts = SplitIntoParts(typeName, identifier);
            object[] result = new object[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                result[i] = UnformatPart(typeName, parts[i]);
            return result;
        }

        /// <summary>Joins the parts that are present with dots.</summary>
        protected virtual string BuildString(string typeName, string[] identifierParts, bool forDisplay)
        {
            List<string> present = new List<string>();
            foreach (string part in identifierParts)
            {
                if (!string.IsNullOrEmpty(part))
                    present.Add(part);
            }
            return string.Join(Separator.ToString(), present.ToArray());
        }

        /// <summary>The part's text, in double quotes (inner quotes doubled) when asked.</summary>
        protected virtual string FormatPart(string typeName, object identifierPart, bool withQuotes)
        {
            string text = identifierPart.ToString();
            if (!withQuotes)
                return text;
            return Quote + text.Replace("\"", "\"\"") + Quote;
        }

        /// <summary>Splits at the dots that stand outside double quotes; parts keep their quotes.</summary>
        protected virtual string[] SplitIntoParts(string typeName, string identifier)
        {
            List<string> parts = new List<string>();
            StringBuilder part = new StringBuilder();
            bool quoted = false;
            foreach (char c in identifier)
            {
                if (c == Quote)
                    quoted = !quoted;
                if (c == Separator && !quoted)
                {
                    parts.Add(part.ToString());
                    part.Length = 0;
                }
                else
                {
                    part.Append(c);
                }
            }
            parts.Add(part.ToString());
            return parts.ToArray();
        }

        /// <summary>A quoted part loses its quotes and inner doubled quotes; others stay as they are.</summary>
        protected virtual object UnformatPart(string typeName, string identifierPart)
        {
            if (identifierPart == null)
                return null;
            string text = identifierPart.Trim();
            if (text.Length >= 2 && text[0] == Quote && text[text.Length - 1] == Quote)
                return text.Substring(1, text.Length - 2).Replace("\"\"", "\"");
            return text;
        }
    }
}
