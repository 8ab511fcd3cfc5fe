using System.Xml.Serialization;

namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// The model connection: the settings of a data connection as they are saved in the model's
    /// XML. DataConn.InitializeModelConnection fills it from a live connection.
    /// </summary>
    public class af
    {
        /// <summary>Name of the database platform (the connection's data source).</summary>
        [XmlAttribute]
        public string DBPLATFORMNAME;

        /// <summary>Version of the database platform (the server version).</summary>
        [XmlAttribute]
        public string DBPLATFORMVERSION;

        /// <summary>Database the connection is made to.</summary>
        [XmlAttribute]
        public string DATABASE;

        /// <summary>User the connection is made as.</summary>
        [XmlAttribute]
        public string USERID;

        /// <summary>Timeout between client and server.</summary>
        [XmlAttribute]
        public int TIMEOUT;

        /// <summary>Default schema of the connection.</summary>
        [XmlAttribute]
        public string CURRENTSCHEMA;
    }
}
