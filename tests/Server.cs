using System;
using System.IO;
using Mono.Data.Sqlite;
using IBM.Data.Informix;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Informix;
using Xunit;

// Several parts of the add-in keep static state (the connection manager, the host objects, the
// web service language), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Makes stand-in server files from stubs/server/seed.sql and connects to them as the host does.</summary>
    public static class Server
    {
        /// <summary>A new server file; version replaces the seed's server version when given.</summary>
        public static string Create(string version = null)
        {
            string path = Path.Combine(Path.GetTempPath(), "ifx_" + Guid.NewGuid().ToString("N") + ".db");
            string seed = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.sql"));
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + path))
            {
                conn.Open();
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = seed;
                    cmd.ExecuteNonQuery();
                    if (version != null)
                    {
                        cmd.CommandText = "update stub_server set server_version = @v";
                        cmd.Parameters.AddWithValue("@v", version);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            return path;
        }

        public static string ConnectionString(string path)
        {
            return "Database=" + path + ";Server=ids_stub;User ID=informix;Password=informix";
        }

        /// <summary>As the host: provider, CreateConnection, then the connection kept open.</summary>
        public static VSConnection Connect(string version = null, VSProvider provider = null)
        {
            IfxConnection db = new IfxConnection(ConnectionString(Create(version)));
            provider = provider ?? new IfxVSCommonProvider();
            provider.SignUpFeatureList();
            VSConnection conn = provider.CreateConnection(db);
            db.Open();
            return conn;
        }
    }
}
