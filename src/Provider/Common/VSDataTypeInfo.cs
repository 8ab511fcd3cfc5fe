using System.Data;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// What a provider says about one of its data types: the DbType it maps to and a size.
    /// </summary>
    public class VSDataTypeInfo
    {
        public VSDataTypeInfo(DbType dbType, int size)
        {
            DbType = dbType;
            Size = size;
        }

        /// <summary>The DbType the data type maps to.</summary>
        public DbType DbType { get; }

        /// <summary>The size given for the data type.</summary>
        public int Size { get; }
    }
}
