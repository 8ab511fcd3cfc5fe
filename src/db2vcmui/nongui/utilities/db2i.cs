namespace IBM.Data.Tools.db2vcmui.nongui.utilities
{
    /// <summary>
    /// Text helpers of the add-in's dialogs.
    /// </summary>
    public static class db2i
    {
        /// <summary>
        /// The value without surrounding white space; null gives an empty string, so the result can
        /// always be compared and written.
        /// </summary>
        public static string GetPureString(string value)
        {
            if (value == null)
                return "";
            return value.Trim();
        }
    }
}
