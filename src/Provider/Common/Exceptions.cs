using System;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Thrown when a provider cannot create a VSConnection for a DbConnection.
    /// </summary>
    public class CreateConnectionException : Exception
    {
        public CreateConnectionException(string message) : base(message)
        {
        }

        public CreateConnectionException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Thrown when a VSConnection cannot do what was asked of it.
    /// </summary>
    public class VSConnectionException : Exception
    {
        public VSConnectionException(string message) : base(message)
        {
        }

        public VSConnectionException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Thrown when a data type name cannot be converted.
    /// </summary>
    public class VSDataTypeException : Exception
    {
        public VSDataTypeException(string message) : base(message)
        {
        }

        public VSDataTypeException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
