namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// Function ids for VsaiDB2Trace records, for the functions that do not pass a literal id.
    /// </summary>
    public enum VSDB2FuncTrace
    {
        VSDB2TraceFunIfxGetDbObject = 240,
        VSDB2TraceFunIfxGetDbObjectDetails = 241,
        VSDB2TraceFunIfxGetTableFunctionColumns = 242,
        VSDB2TraceVSConnIfx1170InitializeConnection = 243,
        VSDB2TraceVSConnIfx1170InitializeFeatureList = 244
    }
}
