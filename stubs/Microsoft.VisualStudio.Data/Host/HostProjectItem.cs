// Stands in for Visual Studio's automation objects (EnvDTE): one file or subfolder of a web-site
// folder. Members that no line of the add-in reaches throw.
using System;
using System.IO;
using EnvDTE;

namespace Microsoft.VisualStudio.Data.Host
{
	/// <summary>A file or folder of a web site.</summary>
	public class HostProjectItem : ProjectItem
	{
		private readonly HostProject project;
		private readonly HostProjectItems collection;
		private readonly string path;
		private readonly HostProjectItems items;

		public HostProjectItem(HostProject project, HostProjectItems collection, string path, bool isFolder)
		{
			this.project = project;
			this.collection = collection;
			this.path = path;
			items = new HostProjectItems(project, this, isFolder ? path : null);
		}

		/// <summary>
		/// Setting Name throws here, while in Visual Studio it renames the item.
		/// </summary>
		public string Name { get => Path.GetFileName(path); set => throw new NotImplementedException(); }

		/// <summary>The item's path as the host writes it; an item has one file.</summary>
		public string get_FileNames(short index) => HostProject.ToHostPath(path);
		public short FileCount => 1;
		public ProjectItems ProjectItems => items;
		public ProjectItems Collection => collection;
		public Project ContainingProject => project;
		public DTE DTE => project.DTE;

		/// <summary>
		/// Each member from here on throws NotImplementedException, while in Visual Studio they
		/// open, save or delete the item or give its state, such as its Kind or its Properties.
		/// </summary>
		public bool SaveAs(string NewFileName) => throw new NotImplementedException();
		public Window Open(string ViewKind = "{00000000-0000-0000-0000-000000000000}") => throw new NotImplementedException();
		public void Remove() => throw new NotImplementedException();
		public void ExpandView() => throw new NotImplementedException();
		public void Save(string FileName = "") => throw new NotImplementedException();
		public void Delete() => throw new NotImplementedException();
		public bool IsDirty { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public Properties Properties => throw new NotImplementedException();
		public string Kind => throw new NotImplementedException();
		public bool get_IsOpen(string ViewKind = "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}") => throw new NotImplementedException();
		public object Object => throw new NotImplementedException();
		public object get_Extender(string ExtenderName) => throw new NotImplementedException();
		public object ExtenderNames => throw new NotImplementedException();
		public string ExtenderCATID => throw new NotImplementedException();
		public bool Saved { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public ConfigurationManager ConfigurationManager => throw new NotImplementedException();
		public FileCodeModel FileCodeModel => throw new NotImplementedException();
		public Document Document => throw new NotImplementedException();
		public Project SubProject => throw new NotImplementedException();
	}
}
