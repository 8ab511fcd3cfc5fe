// Stands in for Visual Studio's automation objects (EnvDTE): the IDE's item operations. Opening a
// file keeps its path in OpenedFiles, in place of an editor window. Members that no line of the
// add-in reaches throw.
using System;
using System.Collections.Generic;
using System.IO;
using EnvDTE;

namespace Microsoft.VisualStudio.Data.Host
{
	/// <summary>Opens files in the IDE.</summary>
	public class HostItemOperations : ItemOperations
	{
		private readonly HostDte dte;

		public HostItemOperations(HostDte dte)
		{
			this.dte = dte;
		}

		/// <summary>The files opened so far (as given), in order.</summary>
		public List<string> OpenedFiles { get; } = new List<string>();

		/// <summary>Opens an existing file (a host path); no window stands for it.</summary>
		public Window OpenFile(string FileName, string ViewKind = "{00000000-0000-0000-0000-000000000000}")
		{
			if (!File.Exists(HostProject.ToLocalPath(FileName)))
			{
				throw new FileNotFoundException("No such file.", FileName);
			}

			OpenedFiles.Add(FileName);
			return null;
		}

		public DTE DTE => dte;
		public DTE Parent => dte;

		public Window NewFile(string Item = "General\\Text File", string Name = "", string ViewKind = "{00000000-0000-0000-0000-000000000000}") => throw new NotImplementedException();
		public bool IsFileOpen(string FileName, string ViewKind = "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}") => throw new NotImplementedException();
		public ProjectItem AddExistingItem(string FileName) => throw new NotImplementedException();
		public ProjectItem AddNewItem(string Item = "General\\Text File", string Name = "") => throw new NotImplementedException();
		public Window Navigate(string URL = "", vsNavigateOptions Options = vsNavigateOptions.vsNavigateOptionsDefault) => throw new NotImplementedException();
		public vsPromptResult PromptToSave => throw new NotImplementedException();
	}
}
