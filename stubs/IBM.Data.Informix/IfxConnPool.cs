// Stands in for the Informix .NET provider's IfxConnPool: settings shared by all pooled connections.
namespace IBM.Data.Informix
{
    /// <summary>Settings of the connection pool.</summary>
    public static class IfxConnPool
    {
        /// <summary>The last value given to SetQuoteIgnore (1 ignore quotes, 0 include them).</summary>
        public static int QuoteIgnore { get; private set; }

        public static void SetQuoteIgnore(int value)
        {
            QuoteIgnore = value;
        }
    }
}
