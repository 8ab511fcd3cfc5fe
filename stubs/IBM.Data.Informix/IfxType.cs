// Stands in for the Informix .NET provider's IfxType: the server data types a parameter can take.
namespace IBM.Data.Informix
{
    /// <summary>Informix data types of parameters and columns.</summary>
    public enum IfxType
    {
        BigInt,
        Binary,
        Blob,
        Char,
        Character,
        Clob,
        Date,
        DateTime,
        DateTimeStamp,
        DbClob,
        Decimal,
        DecimalFloat,
        Double,
        Float,
        Graphic,
        Int8,
        Integer,
        LongVarBinary,
        LongVarChar,
        LongVarGraphic,
        LVarChar,
        MonetaryVariableLength,
        Numeric,
        Serial,
        Serial8,
        SmallFloat,
        SmallInt,
        Text,
        Time,
        Timestamp,
        VarBinary,
        VarChar,
        VarGraphic
    }
}
