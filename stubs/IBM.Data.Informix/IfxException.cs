// Stands in for the Informix .NET provider's IfxException: the error a server call reports.
using System.Data.Common;

namespace IBM.Data.Informix
{
    /// <summary>An error from the server; the message starts with its SQLSTATE, e.g. "ERROR [42S02] ...".</summary>
    public class IfxException : DbException
    {
        public IfxException(string message) : base(message)
        {
        }

        public IfxException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
