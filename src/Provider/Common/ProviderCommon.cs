namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>State shared by the providers of one add-in.</summary>
    public static class ProviderCommon
    {
        /// <summary>Schema of the last procedure whose three-part identifier was converted.</summary>
        public static string SchemaNameHack;

        /// <summary>Name of the last procedure whose three-part identifier was converted.</summary>
        public static string SpNameHack;
    }
}
