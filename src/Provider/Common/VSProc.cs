using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Base of the providers for stored procedures: besides the lists, the source text, how
    /// parameters are bound, and the debugger entry points of the host's procedure node.
    /// </summary>
    public class VSProc : VSObjectProvider
    {
        public VSProc(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        /// <summary>The command giving the source text of a procedure.</summary>
        public virtual VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            throw new NotSupportedException(GetType().Name + ": GetSourceSQL");
        }

        /// <summary>Whether the parameter carries a large object; only the provider knows its types.</summary>
        public virtual bool IsLarge(DbParameter parameter)
        {
            throw new NotSupportedException(GetType().Name + ": IsLarge");
        }

        /// <summary>Whether the parameter carries XML.</summary>
        public virtual bool IsXml(DbParameter parameter)
        {
            return parameter.DbType == DbType.Xml;
        }

        /// <summary>Whether the Debug command shows, and is enabled, for the procedure.</summary>
        public virtual void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
        {
            DebugLaunch.QueryStatusDebug(this.VsConnectionInst, procedureName, procedureSchema, specificName, out visible, out enabled);
        }

        /// <summary>Starts debugging the procedure.</summary>
        public virtual void LaunchDebugger(string procedureName, string procedureSchema, string specificName)
        {
            DebugLaunch.LaunchDebugger(this.VsConnectionInst, procedureName, procedureSchema, specificName);
        }
    }
}
