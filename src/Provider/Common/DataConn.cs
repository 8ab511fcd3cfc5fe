using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// A connection's settings for the data model: the platform it runs on and what the model
    /// connection records about it.
    /// </summary>
    public class DataConn
    {
        private VSConnection vsConn;
        private string dbPlatformName;
        private string dbPlatformVersion;

        public DataConn()
        {
        }

        public DataConn(VSConnection vsConn, string dbPlatformName, string dbPlatformVersion)
        {
            this.vsConn = vsConn;
            this.dbPlatformName = dbPlatformName;
            this.dbPlatformVersion = dbPlatformVersion;
        }

        /// <summary>
        /// Writes the common settings onto the model connection: platform name and version, and
        /// the database and user of the live connection.
        /// </summary>
        public virtual void InitializeModelConnection(ref af modelConn)
        {
            modelConn.DBPLATFORMNAME = dbPlatformName;
            modelConn.DBPLATFORMVERSION = dbPlatformVersion;
            if (vsConn != null)
            {
                modelConn.USERID = vsConn.DefaultUserID;
                if (vsConn.DbConnectionInst != null)
                    modelConn.DATABASE = vsConn.DbConnectionInst.Database;
            }
        }
    }
}
