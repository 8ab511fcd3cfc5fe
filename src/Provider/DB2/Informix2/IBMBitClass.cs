using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix2
{
    /// <summary>
    /// Base of the bit types (BLOB, and CLOB through it, VARBINARY). The VSDataTypeIfx constructor
    /// leaves the type with empty compatibility and promotion lists for the derived type to refill.
    /// </summary>
    public class IBMBitClass : VSDataTypeIfx
    {
    }
}
