namespace IBM.Data.Tools.Extension.Common
{
    /// <summary>
    /// How far a feature or a data type is supported.
    /// </summary>
    public enum SupportEnum
    {
        Unknown,
        NotSupported,
        Can_Be_Supported,
        Supported,
        INFORMATIONAL,
        FULLSUPPORT
    }
}
