namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>Base of the providers for indexes.</summary>
    public class VSIndex : VSObjectProvider
    {
        public VSIndex(VSConnection vsConnection)
            : base(vsConnection)
        {
        }
    }
}
