namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// Probe numbers for VsaiDB2Trace.FncData that mark a record as plain data or as error data.
    /// </summary>
    public static class VSDB2TraceLevel
    {
        public const int Data = 100;
        public const int ErrorData = 200;
    }
}
