// Stands in for Visual Studio's data designer extensibility API (DDEX): the host's connection
// object, which the add-in only passes on to the identifier converter.
namespace Microsoft.VisualStudio.Data
{
    /// <summary>A data connection held by the host.</summary>
    public class DataConnection
    {
    }
}
