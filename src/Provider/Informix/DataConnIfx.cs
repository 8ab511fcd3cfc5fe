using System;
using System.Xml.Serialization;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.IBMObjects;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.DB2.Common;

namespace IBM.Data.Tools.Provider.Informix
{
    /// <summary>
    /// Extend the DataConn class to support additional database metadata. 
    /// </summary>
    public class DataConnIfx : DataConn
    {
        /// <summary>
        /// This definition of the property timeout is to match with Informix name convention
        /// </summary>
        private int _TIMEOUT;

        
        /// <summary>
        /// Backs CurrentSchema; it is not serialized itself and only reaches the model connection
        /// through InitializeModelConnection.
        /// </summary>
        private string _CURRENTSCHEMA;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataConnIfx() : base()
        {
        }

        /// <summary>
        /// Overloaded constructor
        /// </summary>
        /// <param name="vsConn"></param>
        /// <param name="dbPlatformName"></param>
        /// <param name="dbPlatformVersion"></param>
        public DataConnIfx(VSConnection vsConn, string dbPlatformName, string dbPlatformVersion) : base(vsConn, dbPlatformName, dbPlatformVersion)
        {
        }

        /// <summary>
        /// Copies the Informix-only timeout and current schema onto the model connection after the
        /// base fills the common settings.
        /// </summary>
        public override void InitializeModelConnection(ref af modelConn)
        {
            // A null model connection is rejected here, so the base implementation never sees it.
            if (null == modelConn)
            {
                throw new ArgumentException("InitializeModelConnection");
            }

            // The base call must come first so the two Informix values below are written last and
            // are not overwritten.
            base.InitializeModelConnection(ref modelConn);
           
            // NOTE: current schema & timeout are only enabled for informix, 
            // since its neither supported or being serialized on LUW. This method "InitializeModelConnection(..)"
            // is overriden for Informix in "Providers.CS.Common.Informix.DataConnIfx.cs"

            modelConn.TIMEOUT = _TIMEOUT;
            // A null schema is passed through unchanged; no default is chosen here.
            modelConn.CURRENTSCHEMA = _CURRENTSCHEMA;
        }

        /// <summary>
        /// Current schema, used as the default schema by connection.
        /// </summary>
        [XmlIgnore]
        public string CurrentSchema 
        {
            get
            {
                return _CURRENTSCHEMA;
            }
            set
            {
                _CURRENTSCHEMA = value;
            }
        }
        
        /// <summary>
        /// Connection timeout property defined for Informix (Timeout between client and server)
        /// </summary>
        [XmlAttribute("TIMEOUT", DataType = "int")]        
        public int Timeout
        {
            get
            {
                return _TIMEOUT;
            }
            set
            {
                _TIMEOUT = value;
            }
        }
    }
}
