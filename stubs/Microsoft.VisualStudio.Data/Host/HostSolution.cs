// Stands in for Visual Studio's automation objects (EnvDTE): the open solution, whose projects are
// web-site folders on disk. Members that no line of the add-in reaches throw.
using System;
using System.Collections;
using System.Collections.Generic;
using EnvDTE;

namespace Microsoft.VisualStudio.Data.Host
{
	/// <summary>The solution open in the IDE; enumerating it gives its projects.</summary>
	public class HostSolution : Solution
	{
		private readonly HostDte dte;
		private readonly List<Project> projects = new List<Project>();

		public HostSolution(HostDte dte)
		{
			this.dte = dte;
		}

		/// <summary>Opens the web site in the given folder as a project of the solution.</summary>
		public Project AddFromFile(string FileName, bool Exclusive = false)
		{
			// Exclusive is ignored and the folder is always added to the open solution, while
			// Visual Studio, given true, closes the current solution and opens the project in a
			// new one.
			HostProject project = new HostProject(dte, FileName);
			projects.Add(project);
			return project;
		}

		public IEnumerator GetEnumerator() => projects.GetEnumerator();
		public int Count => projects.Count;
		public DTE DTE => dte;

		/// <summary>
		/// Each member from here on throws NotImplementedException; in Visual Studio, Item finds a
		/// project by its 1-based index or its name, and Projects gives the solution's project
		/// collection.
		/// </summary>
		public Project Item(object index) => throw new NotImplementedException();
		public void SaveAs(string FileName) => throw new NotImplementedException();
		public Project AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive = false) => throw new NotImplementedException();
		public void Open(string FileName) => throw new NotImplementedException();
		public void Close(bool SaveFirst = false) => throw new NotImplementedException();
		public void Remove(Project proj) => throw new NotImplementedException();
		public void Create(string Destination, string Name) => throw new NotImplementedException();
		public ProjectItem FindProjectItem(string FileName) => throw new NotImplementedException();
		public string ProjectItemsTemplatePath(string ProjectKind) => throw new NotImplementedException();
		public DTE Parent => throw new NotImplementedException();
		public string FileName => throw new NotImplementedException();
		public Properties Properties => throw new NotImplementedException();
		public bool IsDirty { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string get_TemplatePath(string ProjectType) => throw new NotImplementedException();
		public string FullName => throw new NotImplementedException();
		public bool Saved { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public Globals Globals => throw new NotImplementedException();
		public AddIns AddIns => throw new NotImplementedException();
		public object get_Extender(string ExtenderName) => throw new NotImplementedException();
		public object ExtenderNames => throw new NotImplementedException();
		public string ExtenderCATID => throw new NotImplementedException();
		public bool IsOpen => throw new NotImplementedException();
		public SolutionBuild SolutionBuild => throw new NotImplementedException();
		public Projects Projects => throw new NotImplementedException();
	}
}
