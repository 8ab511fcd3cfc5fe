// Stands in for Visual Studio's automation objects (EnvDTE): a file-system web-site project over a
// folder on disk. As on the host, FullName is the folder path written with backslashes and ending in
// one. Members that no line of the add-in reaches throw.
using System;
using System.IO;
using EnvDTE;

namespace Microsoft.VisualStudio.Data.Host
{
	/// <summary>A web site opened from a folder: its items are the folder's files and subfolders.</summary>
	public class HostProject : Project
	{
		/// <summary>The project kind the host gives web sites.</summary>
		public const string WebSiteKind = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";

		private readonly HostDte dte;
		private readonly string folder;
		private readonly HostProjectItems items;
		private readonly HostProperties properties;

		public HostProject(HostDte dte, string folder)
		{
			this.dte = dte;
			this.folder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
			items = new HostProjectItems(this, this, this.folder);
			// Of the web site's properties, the add-in reads the folder (14) and the site's URL (17).
			// A folder web site is served by the local web server under the folder's name.
			properties = new HostProperties(this);
			properties.Add(14, "FullPath", FullName);
			properties.Add(17, "URL", "http://localhost/" + Name);
		}

		/// <summary>The folder as the host writes paths: backslashes, with a trailing one.</summary>
		public string FullName => ToHostPath(folder) + "\\";
		public string Name { get => Path.GetFileName(folder); set => throw new NotImplementedException(); }
		public string Kind => WebSiteKind;
		public ProjectItems ProjectItems => items;
		public Properties Properties => properties;
		public DTE DTE => dte;

		/// <summary>A local path as the host writes it.</summary>
		public static string ToHostPath(string path)
		{
			return path.Replace(Path.DirectorySeparatorChar, '\\');
		}

		/// <summary>A host path as a local one.</summary>
		public static string ToLocalPath(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}

		public void SaveAs(string NewFileName) => throw new NotImplementedException();
		public void Save(string FileName = "") => throw new NotImplementedException();
		public void Delete() => throw new NotImplementedException();
		public string FileName => throw new NotImplementedException();
		public bool IsDirty { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public Projects Collection => throw new NotImplementedException();
		public string UniqueName => throw new NotImplementedException();
		public object Object => throw new NotImplementedException();
		public object get_Extender(string ExtenderName) => throw new NotImplementedException();
		public object ExtenderNames => throw new NotImplementedException();
		public string ExtenderCATID => throw new NotImplementedException();
		public bool Saved { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public ConfigurationManager ConfigurationManager => throw new NotImplementedException();
		public Globals Globals => throw new NotImplementedException();
		public ProjectItem ParentProjectItem => throw new NotImplementedException();
		public CodeModel CodeModel => throw new NotImplementedException();
	}
}
