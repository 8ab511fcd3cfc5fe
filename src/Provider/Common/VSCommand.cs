using System.Data.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Wraps a provider's DbCommand so the framework can pass it around independently of the
    /// provider.
    /// </summary>
    public class VSCommand
    {
        public VSCommand(DbCommand command)
        {
            DbCommandInst = command;
        }

        /// <summary>The wrapped command.</summary>
        public DbCommand DbCommandInst { get; }

        /// <summary>
        /// A new parameter of the wrapped command's provider, not yet added to the command.
        /// </summary>
        public VSParameter CreateParameter()
        {
            return new VSParameter(DbCommandInst.CreateParameter());
        }
    }

    /// <summary>
    /// Wraps a provider's DbParameter.
    /// </summary>
    public class VSParameter
    {
        public VSParameter(DbParameter parameter)
        {
            DbParameterInst = parameter;
        }

        /// <summary>The wrapped parameter.</summary>
        public DbParameter DbParameterInst { get; }
    }

    /// <summary>
    /// Wraps a provider's DbDataAdapter together with the provider that made it.
    /// </summary>
    public class VSDataAdapter
    {
        private readonly VSProvider provider;

        public VSDataAdapter(DbDataAdapter dataAdapter, VSProvider provider)
        {
            DbDataAdapterInst = dataAdapter;
            this.provider = provider;
        }

        /// <summary>The wrapped data adapter.</summary>
        public DbDataAdapter DbDataAdapterInst { get; }
    }
}
