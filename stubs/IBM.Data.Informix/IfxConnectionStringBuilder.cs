// Stands in for the Informix .NET provider's IfxConnectionStringBuilder.
using System;
using System.Data.Common;

namespace IBM.Data.Informix
{
    /// <summary>
    /// Reads and writes an Informix connection string. The keywords Database, Server, User ID and
    /// Password are known under their usual synonyms, and read as "" when the string lacks them;
    /// any other missing keyword throws as in DbConnectionStringBuilder.
    /// </summary>
    public class IfxConnectionStringBuilder : DbConnectionStringBuilder
    {
        private static readonly string[][] Synonyms =
        {
            new[] { "Database", "DB" },
            new[] { "Server" },
            new[] { "User ID", "UserID", "UID" },
            new[] { "Password", "PWD" }
        };

        public IfxConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override object this[string keyword]
        {
            get
            {
                object value;
                if (TryGetValue(keyword, out value))
                    return value;
                foreach (string[] names in Synonyms)
                {
                    if (Array.FindIndex(names, n => string.Equals(n, keyword, StringComparison.OrdinalIgnoreCase)) < 0)
                        continue;
                    foreach (string name in names)
                    {
                        if (TryGetValue(name, out value))
                            return value;
                    }
                    return "";
                }
                return base[keyword];
            }
            set
            {
                base[keyword] = value;
            }
        }
    }
}
