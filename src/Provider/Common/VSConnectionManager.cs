using System;
using System.Data.Common;
using System.Text.RegularExpressions;

using IBM.Data.Tools.Provider.Informix;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Chooses and builds the VSConnection for a server from its type and version.
    /// </summary>
    public class VSConnectionManager
    {
        private static readonly object managerLock = new object();
        private static VSConnectionManager manager;

        // Major and minor number at the start of a version text such as "11.70.0000" or "10.00.FC4".
        private static readonly Regex versionPattern = new Regex(@"(\d+)\.(\d+)");

        private VSConnectionManager()
        {
        }

        /// <summary>
        /// The one connection manager.
        /// </summary>
        public static VSConnectionManager GetManager()
        {
            lock (managerLock)
            {
                if (manager == null)
                    manager = new VSConnectionManager();
                return manager;
            }
        }

        /// <summary>
        /// A new connection for the server, initialized on dbConnection and with its feature
        /// tables signed up: VSConnectionIfx1170 for an Informix server of version 11.70 or later,
        /// VSConnectionIfx for an older one. Null for a server type this manager does not know.
        /// </summary>
        public VSConnection GetConnection(string serverType, string serverVersion, VSProvider provider, DbConnection dbConnection)
        {
            VSConnection connection;
            if (IsInformix(serverType))
            {
                if (IsAtLeast(serverVersion, 11, 70))
                    connection = new VSConnectionIfx1170();
                else
                    connection = new VSConnectionIfx();
            }
            else
            {
                return null;
            }

            connection.InitializeConnection(provider, dbConnection);
            connection.SignUpFeatureList();
            return connection;
        }

        private static bool IsInformix(string serverType)
        {
            return serverType != null
                && (serverType.StartsWith("IDS", StringComparison.OrdinalIgnoreCase)
                    || serverType.IndexOf("Informix", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private static bool IsAtLeast(string serverVersion, int major, int minor)
        {
            Match match = versionPattern.Match(serverVersion ?? "");
            if (!match.Success)
                return false;
            int serverMajor = int.Parse(match.Groups[1].Value);
            int serverMinor = int.Parse(match.Groups[2].Value);
            return serverMajor > major || (serverMajor == major && serverMinor >= minor);
        }
    }
}
