using System.Data;
using IBM.Data.Informix;

namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// Conversions of the Informix provider's type codes.
    /// </summary>
    public static class IfxTypeExtensions
    {
        /// <summary>
        /// The DbType that values of an Informix type travel as, as the provider's own parameter
        /// maps it.
        /// </summary>
        public static DbType GetDbType(this IfxType type)
        {
            IfxParameter parameter = new IfxParameter();
            parameter.IfxType = type;
            return parameter.DbType;
        }
    }
}
