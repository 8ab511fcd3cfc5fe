// Stands in for Visual Studio's data designer extensibility API (DDEX): how an identifier is
// turned into text.
using System;

namespace Microsoft.VisualStudio.Data
{
    /// <summary>Options for converting an identifier to a string.</summary>
    [Flags]
    public enum DataObjectIdentifierFormat
    {
        None = 0,
        /// <summary>Each part is quoted where the server needs it.</summary>
        WithQuotes = 1,
        /// <summary>The text is for showing to the user, not for SQL.</summary>
        ForDisplay = 2
    }
}
