namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// Values shared by the function trace records.
    /// </summary>
    public static class VSDB2Trace
    {
        /// <summary>
        /// Return code given to VsaiDB2Trace.FncRetcode by functions that have none.
        /// </summary>
        public const int RetCodeNotAvailable = -1;
    }
}
