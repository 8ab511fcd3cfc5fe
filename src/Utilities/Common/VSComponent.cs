namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// The parts of the add-in that trace; each has its own trace switch (see VSTrace).
    /// </summary>
    public enum VSComponent
    {
        VS,
        VSPROVIDER,
        VSCONNECTION,
        ProviderMethod,
        ProviderProp,
        DB2,
        IBMDB2,
        Informix
    }
}
