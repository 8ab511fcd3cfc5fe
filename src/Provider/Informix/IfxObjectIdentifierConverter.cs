/*
 * Converts Informix object identifiers between arrays of name parts and their string forms,
 * customising the ADO.NET converter it extends. Procedure names get special handling in
 * BuildString. A three-part name stores its first two parts in static fields on ProviderCommon,
 * and later two-part names that match those stored values are rebuilt as the stored
 * schema-qualified name, so the result depends on which names were built earlier. Other object
 * types use the base class's string building. Quoted parts are formatted with
 * SQLIdentifierFormatter and parsed back with it.
 */
using System;

using Microsoft.VisualStudio.Data.AdoDotNet;

using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.Informix
{
    public sealed class IfxObjectIdentifierConverter : AdoDotNetObjectIdentifierConverter
    {

        #region Constructors

        public IfxObjectIdentifierConverter(DataConnection connection)
            : base(connection)
        {
        }

        #endregion

        protected override string BuildString(string typeName, string[] identifierParts, bool forDisplay)
        {
            string result = null;

            // The type name comparison is case-sensitive, so only exactly "Procedure" takes this
            // path.
            if (string.Compare(typeName, "Procedure", false) == 0)
            {
                // For display only the second part is shown, or the only part of a one-part name.
                if (forDisplay)
                    result = identifierParts[identifierParts.Length > 1 ? 1 : 0];
                else if (identifierParts.Length == 3)
                {
                    // These static fields are shared by every converter instance, and the two-part
                    // branches below read them back.
                    IBM.Data.Tools.Provider.Common.ProviderCommon.SchemaNameHack = identifierParts[0];
                    IBM.Data.Tools.Provider.Common.ProviderCommon.SpNameHack = identifierParts[1];

                    result = identifierParts[0] + "." + identifierParts[1];
                }
                else if (identifierParts.Length == 2 && string.Compare(identifierParts[0], identifierParts[1], true) == 0)
                {
                    // Here both parts are equal ignoring case, but the match against the stored
                    // names is case-sensitive. For example, with SpNameHack "MYPROC", the parts
                    // {"MYPROC","myproc"} give the stored "schema.MYPROC", while {"Other","other"}
                    // give just "Other".
                    if (identifierParts[0].Equals(IBM.Data.Tools.Provider.Common.ProviderCommon.SchemaNameHack))
                        result = ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack;
                    else if (identifierParts[0].Equals(IBM.Data.Tools.Provider.Common.ProviderCommon.SpNameHack))
                        result = ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack;
                    else
                        result = identifierParts[0];
                }
                else if (identifierParts.Length == 2)
                {
                    // Only the first part is compared, case-sensitively, with the stored procedure
                    // name. For example, after a three-part call stored "sch" and "proc",
                    // {"proc","x"} gives "sch.proc" and {"other","x"} gives "other.x".
                    if (string.Compare(identifierParts[0], ProviderCommon.SpNameHack, false) == 0)
                        result = ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack;
                    else
                        result = identifierParts[0] + "." + identifierParts[1];
                }
                else
                {
                    // One-part names are returned unchanged.
                    result = identifierParts[0];
                }
            }
            else
            {
                if (identifierParts != null && identifierParts.Length > 0)
                {
                    result = identifierParts[0];

                    for (int index = 1; index < identifierParts.Length; index++)
                    {
                        if (forDisplay == false)
                            result = identifierParts[index];
                        else
                            result = base.BuildString(typeName, identifierParts, forDisplay);
                    }
                }

                // Whatever the loop assigned, the value returned for non-procedure types is the
                // base class's string.
                result = base.BuildString(typeName, identifierParts, forDisplay);
            }

            return result;
        }

        protected override string FormatPart(string typeName, object identifierPart, bool withQuotes)
        {
            String result = string.Empty;

            try
            {
                // Quoted output uses the formatter's IDS-specific method on the part's ToString
                // text, and unquoted output uses the base formatting.
                if (withQuotes)
                    result =
                       IBM.Data.Tools.Utilities.Common.SQLIdentifierFormatter.FormatModelIdentifierIDS(identifierPart.ToString());
                else
                    result = base.FormatPart(typeName, identifierPart, withQuotes);
            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            return result;
        }

        protected override string[] SplitIntoParts(string typeName, string identifier)
        {
            // Splitting is left entirely to the base converter.
            return base.SplitIntoParts(typeName, identifier);
        }

        public string ConvertToString(string typeName, object[] identifier, DataObjectIdentifierFormat format)
        {
            string result = null;

            try
            {
                // The conversion is forwarded to the base converter's ConvertToString with the
                // same arguments.
                result = base.ConvertToString(typeName, identifier, format);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

            return result;
        }


        /// <summary>
        /// Parses an identifier part.
        /// </summary>
        /// <param name="typeName">Type of @namedentity</param>
        /// <param name="identifierPart">Identifier part</param>
        protected override object UnformatPart(string typeName, string identifierPart)
        {
            // The part is parsed as a user identifier with the IDENTIFIER flag, through the same
            // formatter class that FormatPart uses for quoted output.
            return IBM.Data.Tools.Utilities.Common.SQLIdentifierFormatter.ParseUserIdentifier(identifierPart, IBM.Data.Tools.Utilities.Common.FormatFlags.IDENTIFIER);
        }



    }

}
