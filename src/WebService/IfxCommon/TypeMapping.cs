using System;
using IBM.Data.Informix;

namespace IBM.Data.Tools.WebService.IfxCommon
{
    public class TypeMapping
    {
        private static IfxTypeToTypeAssociation ifxType = null;
        /// <summary>
        /// Every caller gets the same shared instance, so any change made through it is seen by all
        /// later lookups.
        /// </summary>
        public static IfxTypeToTypeAssociation Mapping
        {
            get
            {
                return ifxType;
            }
        }
        /// <summary>
        /// Runs once before the first access to Mapping, so callers never see the field still null.
        /// </summary>
        static TypeMapping()
        {
            ifxType = new IfxTypeToTypeAssociation();
            ifxType.Add(IfxType.BigInt, typeof(Int64));
            ifxType.Add(IfxType.Blob, typeof(byte[]));
            ifxType.Add(IfxType.Char, typeof(string));
            ifxType.Add(IfxType.Character, typeof(string));
            ifxType.Add(IfxType.Date, typeof(DateTime));
            ifxType.Add(IfxType.DateTime, typeof(DateTime));
            ifxType.Add(IfxType.DateTimeStamp, typeof(TimeSpan));
            ifxType.Add(IfxType.Decimal, typeof(Decimal));
            ifxType.Add(IfxType.Double, typeof(Double));
            ifxType.Add(IfxType.LVarChar, typeof(string));
            ifxType.Add(IfxType.Integer, typeof(Int32));
            ifxType.Add(IfxType.Float, typeof(Double));
            ifxType.Add(IfxType.SmallInt, typeof(Int16));
            ifxType.Add(IfxType.Serial, typeof(Int32));
            ifxType.Add(IfxType.Text, typeof(string));
            ifxType.Add(IfxType.VarChar, typeof(string));
            ifxType.Add(IfxType.MonetaryVariableLength, typeof(Decimal));
        }
    }
}
