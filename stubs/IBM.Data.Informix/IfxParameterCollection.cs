// Stands in for the Informix .NET provider's IfxParameterCollection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace IBM.Data.Informix
{
    /// <summary>The parameters of an IfxCommand, in the order of the statement's ? markers.</summary>
    public class IfxParameterCollection : DbParameterCollection
    {
        private readonly List<IfxParameter> items = new List<IfxParameter>();

        internal IfxParameterCollection()
        {
        }

        public new IfxParameter this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        /// <summary>The parameter of that name (case-insensitive); IndexOutOfRangeException if there is none.</summary>
        public new IfxParameter this[string parameterName]
        {
            get { return items[CheckedIndex(parameterName)]; }
            set { items[CheckedIndex(parameterName)] = value; }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)items).SyncRoot; }
        }

        public override int Add(object value)
        {
            items.Add((IfxParameter)value);
            return items.Count - 1;
        }

        /// <summary>Adds a parameter of the given name and type (the generated web services call it).</summary>
        public IfxParameter Add(string parameterName, IfxType ifxType)
        {
            IfxParameter p = new IfxParameter();
            p.ParameterName = parameterName;
            p.IfxType = ifxType;
            items.Add(p);
            return p;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }

        public override void Clear()
        {
            items.Clear();
        }

        public override bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return items.IndexOf(value as IfxParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            items.Insert(index, (IfxParameter)value);
        }

        public override void Remove(object value)
        {
            items.Remove((IfxParameter)value);
        }

        public override void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            items.RemoveAt(CheckedIndex(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return items[CheckedIndex(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            items[index] = (IfxParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            items[CheckedIndex(parameterName)] = (IfxParameter)value;
        }

        private int CheckedIndex(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
                throw new IndexOutOfRangeException("No parameter named " + parameterName + ".");
            return index;
        }
    }
}
