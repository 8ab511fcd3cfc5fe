// Stands in for Visual Studio's automation objects (EnvDTE): a project's property collection, whose
// properties the host numbers. Members that no line of the add-in reaches throw.
using System;
using System.Collections;
using System.Collections.Generic;
using EnvDTE;

namespace Microsoft.VisualStudio.Data.Host
{
	/// <summary>Properties found by their number or by their name.</summary>
	public class HostProperties : Properties
	{
		private readonly object parent;
		private readonly List<HostProperty> properties = new List<HostProperty>();

		public HostProperties(object parent)
		{
			this.parent = parent;
		}

		public void Add(int number, string name, object value)
		{
			properties.Add(new HostProperty(this, number, name, value));
		}

		/// <summary>The property with this number (an int) or name (a string); another throws.</summary>
		public Property Item(object index)
		{
			foreach (HostProperty property in properties)
			{
				if (index is int ? property.Number == (int)index : string.Compare(property.Name, index as string, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return property;
				}
			}

			throw new ArgumentException("No such property: " + index);
		}

		public IEnumerator GetEnumerator() => properties.GetEnumerator();
		public int Count => properties.Count;
		public object Parent => parent;

		public object Application => throw new NotImplementedException();
		public DTE DTE => throw new NotImplementedException();
	}
}
