// Stands in for the Informix .NET provider's IfxParameter.
using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.Informix
{
    /// <summary>
    /// A parameter of an IfxCommand. IfxType and DbType follow each other: setting one sets the
    /// other to its nearest match. Until either is set, both follow the Value's type.
    /// </summary>
    public class IfxParameter : DbParameter
    {
        private DbType dbType = DbType.String;
        private IfxType ifxType = IfxType.VarChar;
        private bool hasType;
        private string parameterName = "";
        private string sourceColumn = "";
        private object value;

        public IfxParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public IfxType IfxType
        {
            get { return hasType || value == null ? ifxType : ToIfxType(InferredDbType); }
            set
            {
                ifxType = value;
                dbType = ToDbType(value);
                hasType = true;
            }
        }

        public override DbType DbType
        {
            get { return hasType || value == null ? dbType : InferredDbType; }
            set
            {
                dbType = value;
                ifxType = ToIfxType(value);
                hasType = true;
            }
        }

        /// <summary>The number of elements when the value is an array; 0 for a single value.</summary>
        public int ArrayLength { get; set; }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return parameterName; }
            set { parameterName = value ?? ""; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return sourceColumn; }
            set { sourceColumn = value ?? ""; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>True once IfxType or DbType has been set.</summary>
        internal bool HasType
        {
            get { return hasType; }
        }

        public override void ResetDbType()
        {
            dbType = DbType.String;
            ifxType = IfxType.VarChar;
            hasType = false;
        }

        private DbType InferredDbType
        {
            get
            {
                switch (Type.GetTypeCode(value.GetType()))
                {
                    case TypeCode.Boolean: return DbType.Boolean;
                    case TypeCode.Byte: return DbType.Byte;
                    case TypeCode.SByte: return DbType.SByte;
                    case TypeCode.Int16: return DbType.Int16;
                    case TypeCode.UInt16: return DbType.UInt16;
                    case TypeCode.Int32: return DbType.Int32;
                    case TypeCode.UInt32: return DbType.UInt32;
                    case TypeCode.Int64: return DbType.Int64;
                    case TypeCode.UInt64: return DbType.UInt64;
                    case TypeCode.Single: return DbType.Single;
                    case TypeCode.Double: return DbType.Double;
                    case TypeCode.Decimal: return DbType.Decimal;
                    case TypeCode.DateTime: return DbType.DateTime;
                    case TypeCode.String: return DbType.String;
                }
                if (value is byte[]) return DbType.Binary;
                if (value is TimeSpan) return DbType.Time;
                return DbType.String;
            }
        }

        /// <summary>The DbType that carries values of an Informix type.</summary>
        internal static DbType ToDbType(IfxType type)
        {
            switch (type)
            {
                case IfxType.BigInt:
                case IfxType.Int8:
                case IfxType.Serial8:
                    return DbType.Int64;
                case IfxType.Integer:
                case IfxType.Serial:
                    return DbType.Int32;
                case IfxType.SmallInt:
                    return DbType.Int16;
                case IfxType.Decimal:
                case IfxType.DecimalFloat:
                case IfxType.Numeric:
                    return DbType.Decimal;
                case IfxType.MonetaryVariableLength:
                    return DbType.Currency;
                case IfxType.Double:
                case IfxType.Float:
                    return DbType.Double;
                case IfxType.SmallFloat:
                    return DbType.Single;
                case IfxType.Char:
                case IfxType.Character:
                case IfxType.Graphic:
                    return DbType.StringFixedLength;
                case IfxType.Date:
                    return DbType.Date;
                case IfxType.DateTime:
                case IfxType.DateTimeStamp:
                case IfxType.Timestamp:
                    return DbType.DateTime;
                case IfxType.Time:
                    return DbType.Time;
                case IfxType.Binary:
                case IfxType.Blob:
                case IfxType.LongVarBinary:
                case IfxType.VarBinary:
                    return DbType.Binary;
                default:
                    return DbType.String;
            }
        }

        /// <summary>The Informix type nearest to a DbType.</summary>
        internal static IfxType ToIfxType(DbType type)
        {
            switch (type)
            {
                case DbType.Int64:
                case DbType.UInt32:
                    return IfxType.BigInt;
                case DbType.Int32:
                case DbType.UInt16:
                    return IfxType.Integer;
                case DbType.Boolean:
                case DbType.Byte:
                case DbType.SByte:
                case DbType.Int16:
                    return IfxType.SmallInt;
                case DbType.Decimal:
                case DbType.UInt64:
                case DbType.VarNumeric:
                    return IfxType.Decimal;
                case DbType.Currency:
                    return IfxType.MonetaryVariableLength;
                case DbType.Double:
                    return IfxType.Double;
                case DbType.Single:
                    return IfxType.SmallFloat;
                case DbType.AnsiStringFixedLength:
                case DbType.StringFixedLength:
                case DbType.Guid:
                    return IfxType.Char;
                case DbType.Date:
                    return IfxType.Date;
                case DbType.DateTime:
                case DbType.DateTime2:
                case DbType.DateTimeOffset:
                    return IfxType.DateTime;
                case DbType.Time:
                    return IfxType.Time;
                case DbType.Binary:
                case DbType.Object:
                    return IfxType.Blob;
                case DbType.Xml:
                    return IfxType.LVarChar;
                default:
                    return IfxType.VarChar;
            }
        }
    }
}
