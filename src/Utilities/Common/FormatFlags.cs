using System;

namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// How identifier text is read: as an SQL identifier (undelimited names fold to the server's
    /// case) or as a name taken as it is written.
    /// </summary>
    [Flags]
    public enum FormatFlags
    {
        None = 0,
        IDENTIFIER = 1,
        NameAsIs = 2
    }
}
