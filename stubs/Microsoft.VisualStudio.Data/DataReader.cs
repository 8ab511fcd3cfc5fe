// Stands in for Visual Studio's data designer extensibility API (DDEX): the reader the host
// reads object properties from.
using System;

namespace Microsoft.VisualStudio.Data
{
    /// <summary>Forward-only reader of rows of named items.</summary>
    public abstract class DataReader : IDisposable
    {
        public abstract bool Read();

        public abstract int ItemCount { get; }

        public abstract string GetItemName(int index);

        public abstract object GetItem(int index);

        public abstract object GetItem(string name);

        public abstract void Close();

        public void Dispose()
        {
            Close();
        }
    }
}
