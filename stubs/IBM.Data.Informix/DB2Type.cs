// Stands in for the DB2 .NET provider's DB2Type (only the member the add-in uses).
namespace IBM.Data.DB2
{
    /// <summary>DB2 data types of parameters.</summary>
    public enum DB2Type
    {
        Blob
    }
}
