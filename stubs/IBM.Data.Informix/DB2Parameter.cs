// Stands in for the DB2 .NET provider's DB2Parameter.
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
    /// <summary>A parameter of a DB2 command; setting DB2Type sets the matching DbType.</summary>
    public class DB2Parameter : DbParameter
    {
        private DB2Type db2Type;

        public DB2Parameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
            DbType = DbType.String;
        }

        public DB2Type DB2Type
        {
            get { return db2Type; }
            set
            {
                db2Type = value;
                DbType = DbType.Binary;
            }
        }

        public override DbType DbType { get; set; }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }
}
