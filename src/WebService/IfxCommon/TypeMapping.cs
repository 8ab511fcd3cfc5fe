/*
 * Fills one shared table, held for the life of the application domain, that associates Informix
 * provider types with .NET types, and exposes it through a getter-only static property. The static
 * constructor runs before the first access to the class, so Mapping never returns the table
 * unfilled.
 */
using System;
using IBM.Data.Informix;

namespace IBM.Data.Tools.WebService.IfxCommon
{
    public class TypeMapping
    {
        private static IfxTypeToTypeAssociation mapping;
        public static IfxTypeToTypeAssociation Mapping
        {
            get
            {
                return mapping;
            }
        }
        static TypeMapping()
        {
            mapping = new IfxTypeToTypeAssociation();
            // Several provider types share one .NET type, for example Char, Character, LVarChar,
            // VarChar and Text all map to string, so a reverse lookup is not unique.
            mapping.Add(IfxType.BigInt, typeof(Int64));
            mapping.Add(IfxType.Blob, typeof(byte[]));
            mapping.Add(IfxType.Char, typeof(string));
            mapping.Add(IfxType.Character, typeof(string));
            mapping.Add(IfxType.Date, typeof(DateTime));
            mapping.Add(IfxType.DateTime, typeof(DateTime));
            mapping.Add(IfxType.DateTimeStamp, typeof(TimeSpan));
            mapping.Add(IfxType.Decimal, typeof(Decimal));
            mapping.Add(IfxType.Double, typeof(Double));
            mapping.Add(IfxType.LVarChar, typeof(string));
            mapping.Add(IfxType.Integer, typeof(Int32));
            mapping.Add(IfxType.Float, typeof(Double));
            mapping.Add(IfxType.SmallInt, typeof(Int16));
            mapping.Add(IfxType.Serial, typeof(Int32));
            mapping.Add(IfxType.Text, typeof(string));
            mapping.Add(IfxType.VarChar, typeof(string));
            mapping.Add(IfxType.MonetaryVariableLength, typeof(Decimal));
        }
    }
}
