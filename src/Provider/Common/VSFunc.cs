using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Base of the providers for user-defined functions. The list of functions has the columns
    /// FUNCSCHEMA, FUNCNAME and SPECIFICNAME among others; the host gets the rows of a command
    /// through GetVSDataTable or GetVSDataTableDetails, which let the provider customize them.
    /// </summary>
    public class VSFunc : VSObjectProvider
    {
        public VSFunc(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        /// <summary>
        /// The function with the given schema and specific name, taken from the list that
        /// GetDbObject gives.
        /// </summary>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            VSCommand all = GetDbObject();
            VSCommand cmd = GetSQLCommand(
                "select * from (" + all.DbCommandInst.CommandText + ") functions " +
                "where FUNCSCHEMA = ? and SPECIFICNAME = ?");
            AddInput(cmd, schemaName);
            AddInput(cmd, uniqueName);
            return cmd;
        }

        /// <summary>The command giving the source text of a function.</summary>
        public virtual VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            throw new NotSupportedException(GetType().Name + ": GetSourceSQL");
        }

        /// <summary>The command listing the result columns of a table function.</summary>
        public virtual VSCommand GetTableFunctionColumns(string schemaName, string uniqueName)
        {
            throw new NotSupportedException(GetType().Name + ": GetTableFunctionColumns");
        }

        /// <summary>Runs a command listing functions and returns its rows as the host shows them.</summary>
        public DataTable GetVSDataTable(VSCommand command)
        {
            DataTable dt = Fill(command);
            customizeVSDataTable(ref dt);
            return dt;
        }

        /// <summary>Runs a command listing function parameters and returns its rows as the host shows them.</summary>
        public DataTable GetVSDataTableDetails(VSCommand command)
        {
            DataTable dt = Fill(command);
            customizeVSDataTableDetails(ref dt);
            return dt;
        }

        /// <summary>Lets a provider adjust the function list; the common list needs no change.</summary>
        protected virtual void customizeVSDataTable(ref DataTable dt)
        {
        }

        /// <summary>Lets a provider adjust the parameter list; the common list needs no change.</summary>
        protected virtual void customizeVSDataTableDetails(ref DataTable dt)
        {
        }

        /// <summary>
        /// The command's rows as they come. Rows are added one by one rather than through
        /// DataTable.Load, which would take key columns of the catalog tables for the table's own
        /// key and merge rows that share them.
        /// </summary>
        private static DataTable Fill(VSCommand command)
        {
            DataTable dt = new DataTable();
            using (DbDataReader reader = command.DbCommandInst.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    dt.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    dt.Rows.Add(values);
                }
            }
            return dt;
        }

        private static void AddInput(VSCommand cmd, string value)
        {
            VSParameter parameter = cmd.CreateParameter();
            parameter.DbParameterInst.DbType = DbType.AnsiString;
            parameter.DbParameterInst.Value = value;
            cmd.DbCommandInst.Parameters.Add(parameter.DbParameterInst);
        }
    }
}
