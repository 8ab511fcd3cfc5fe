// Stands in for Visual Studio's automation objects (EnvDTE): the items of a web-site folder (or of
// one of its subfolders), read from disk when the site is opened. Members that no line of the add-in
// reaches throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using EnvDTE;

namespace Microsoft.VisualStudio.Data.Host
{
	/// <summary>The files and subfolders of one folder of a web site.</summary>
	public class HostProjectItems : ProjectItems
	{
		private readonly HostProject project;
		private readonly object parent;
		private readonly string folder;
		private readonly List<HostProjectItem> items = new List<HostProjectItem>();

		/// <summary>The items of folder; null for a file, which has none.</summary>
		public HostProjectItems(HostProject project, object parent, string folder)
		{
			this.project = project;
			this.parent = parent;
			this.folder = folder;

			if (folder == null)
			{
				return;
			}

			// A link to a sibling (App_code to App_Code) is how a case-blind disk is imitated,
			// not an item of its own.
			foreach (DirectoryInfo directory in new DirectoryInfo(folder).GetDirectories())
			{
				if ((directory.Attributes & FileAttributes.ReparsePoint) == 0)
				{
					items.Add(new HostProjectItem(project, this, directory.FullName, true));
				}
			}

			foreach (FileInfo file in new DirectoryInfo(folder).GetFiles())
			{
				items.Add(new HostProjectItem(project, this, file.FullName, false));
			}
		}

		/// <summary>
		/// Adds a file of the site's folder tree (a host path) to the project, under the item of its
		/// folder; a file already in the project gives its item. Names match without regard to case,
		/// as on the host's disk.
		/// </summary>
		public ProjectItem AddFromFile(string FileName)
		{
			string path = HostProject.ToLocalPath(FileName);

			if (!File.Exists(path))
			{
				throw new FileNotFoundException("No such file.", FileName);
			}

			string full = Path.GetFullPath(path);
			string prefix = folder + Path.DirectorySeparatorChar;

			if (!full.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
			{
				throw new ArgumentException("The file is not in the web site's folder: " + FileName);
			}

			string[] parts = full.Substring(prefix.Length).Split(Path.DirectorySeparatorChar);
			HostProjectItems current = this;

			for (int i = 0; i < parts.Length; i++)
			{
				bool isFolder = i < parts.Length - 1;
				HostProjectItem item = current.Find(parts[i]);

				if (item == null)
				{
					item = new HostProjectItem(project, current, Path.Combine(current.folder, parts[i]), isFolder);
					current.items.Add(item);
				}

				if (!isFolder)
				{
					return item;
				}

				current = (HostProjectItems)item.ProjectItems;
			}

			return null;
		}

		private HostProjectItem Find(string name)
		{
			foreach (HostProjectItem item in items)
			{
				if (string.Compare(item.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return item;
				}
			}

			return null;
		}

		public IEnumerator GetEnumerator() => items.GetEnumerator();
		public int Count => items.Count;
		public object Parent => parent;
		public Project ContainingProject => project;
		public DTE DTE => project.DTE;

		public ProjectItem Item(object index) => throw new NotImplementedException();
		public ProjectItem AddFromTemplate(string FileName, string Name) => throw new NotImplementedException();
		public ProjectItem AddFromDirectory(string Directory) => throw new NotImplementedException();
		public ProjectItem AddFolder(string Name, string Kind = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}") => throw new NotImplementedException();
		public ProjectItem AddFromFileCopy(string FilePath) => throw new NotImplementedException();
		public string Kind => throw new NotImplementedException();
	}
}
