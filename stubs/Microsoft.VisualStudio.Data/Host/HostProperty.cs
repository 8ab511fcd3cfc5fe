// Stands in for Visual Studio's automation objects (EnvDTE): one property of a project. Members that
// no line of the add-in reaches throw.
using System;
using EnvDTE;

namespace Microsoft.VisualStudio.Data.Host
{
	/// <summary>A named value.</summary>
	public class HostProperty : Property
	{
		private readonly HostProperties collection;

		public HostProperty(HostProperties collection, int number, string name, object value)
		{
			this.collection = collection;
			Number = number;
			Name = name;
			Value = value;
		}

		/// <summary>The number the collection finds it by.</summary>
		public int Number { get; }
		public string Name { get; }
		public object Value { get; set; }
		public Properties Parent => collection;
		public Properties Collection => collection;

		public object get_IndexedValue(object Index1, object Index2 = null, object Index3 = null, object Index4 = null) => throw new NotImplementedException();
		public void set_IndexedValue(object Index1, object Index2, object Index3, object Index4, object Val) => throw new NotImplementedException();
		public void let_Value(object lppvReturn) => throw new NotImplementedException();
		public short NumIndices => throw new NotImplementedException();
		public object Application => throw new NotImplementedException();
		public object Object { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public DTE DTE => throw new NotImplementedException();
	}
}
