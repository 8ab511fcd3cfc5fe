using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Base of the providers that hand the host the commands listing one kind of database object
    /// (tables, procedures, indexes, ...) on a connection.
    /// </summary>
    public class VSObjectProvider
    {
        private readonly VSConnection vsConnection;

        public VSObjectProvider(VSConnection vsConnection)
        {
            this.vsConnection = vsConnection;
        }

        /// <summary>The filter the connection was registered with (AddConnection); null lists every object.</summary>
        protected FilterInfo Filter
        {
            get { return vsConnection.Filter; }
        }

        protected VSConnection VsConnectionInst
        {
            get { return vsConnection; }
        }

        /// <summary>The ADO.NET connection the commands run on.</summary>
        protected DbConnection DbConnection
        {
            get { return vsConnection.DbConnectionInst; }
        }

        /// <summary>A text command with the given SQL on this provider's connection.</summary>
        protected VSCommand GetSQLCommand(string sql)
        {
            return vsConnection.CreateCommand(sql, CommandType.Text);
        }

        /// <summary>The command listing every object of this kind.</summary>
        public virtual VSCommand GetDbObject()
        {
            throw new NotSupportedException(GetType().Name + ": GetDbObject");
        }

        /// <summary>The command listing the object of this kind with the given schema and name.</summary>
        public virtual VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            throw new NotSupportedException(GetType().Name + ": GetDbObject");
        }

        /// <summary>The command listing the parts (columns, parameters) of every object of this kind.</summary>
        public virtual VSCommand GetDbObjectDetails()
        {
            throw new NotSupportedException(GetType().Name + ": GetDbObjectDetails");
        }

        /// <summary>The command listing the parts of the object with the given schema and name.</summary>
        public virtual VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            throw new NotSupportedException(GetType().Name + ": GetDbObjectDetails");
        }
    }
}
