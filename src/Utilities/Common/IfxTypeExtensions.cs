using System.Data;
using IBM.Data.Informix;

namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// Conversions of the Informix provider's type codes.
    /// </summary>
    public static class IfxTypeExtensions
    {
        /// <summary>
        /// The DbType that values of an Informix type travel as; Object for types with no
        /// plain equivalent (collections, rows, opaque and user-defined types).
        /// </summary>
        public static DbType GetDbType(this IfxType type)
        {
            switch (type)
            {
                case IfxType.SmallInt:
                    return DbType.Int16;
                case IfxType.Integer:
                case IfxType.Serial:
                    return DbType.Int32;
                case IfxType.BigInt:
                case IfxType.Int8:
                case IfxType.Serial8:
                    return DbType.Int64;
                case IfxType.Decimal:
                case IfxType.Numeric:
                case IfxType.DecimalFloat:
                    return DbType.Decimal;
                case IfxType.MonetaryVariableLength:
                    return DbType.Currency;
                case IfxType.SmallFloat:
                    return DbType.Single;
                case IfxType.Float:
                case IfxType.Double:
                    return DbType.Double;
                case IfxType.Char:
                case IfxType.Character:
                case IfxType.Graphic:
                    return DbType.StringFixedLength;
                case IfxType.VarChar:
                case IfxType.LVarChar:
                case IfxType.LongVarChar:
                case IfxType.VarGraphic:
                case IfxType.LongVarGraphic:
                case IfxType.Text:
                case IfxType.Clob:
                case IfxType.DbClob:
                    return DbType.String;
                case IfxType.Date:
                    return DbType.Date;
                case IfxType.Time:
                    return DbType.Time;
                case IfxType.DateTime:
                case IfxType.DateTimeStamp:
                case IfxType.Timestamp:
                    return DbType.DateTime;
                case IfxType.Binary:
                case IfxType.VarBinary:
                case IfxType.LongVarBinary:
                case IfxType.Blob:
                    return DbType.Binary;
                default:
                    return DbType.Object;
            }
        }
    }
}
