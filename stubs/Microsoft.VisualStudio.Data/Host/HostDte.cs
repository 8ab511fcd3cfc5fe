// Stands in for Visual Studio's automation objects (EnvDTE): the IDE object, which the add-in reaches
// through VSServiceProvider.DteInst. Members that no line of the add-in reaches throw.
using System;
using EnvDTE;

namespace Microsoft.VisualStudio.Data.Host
{
	/// <summary>The IDE: its open solution and its item operations.</summary>
	public class HostDte : DTE
	{
		private readonly HostSolution solution;
		private readonly HostItemOperations itemOperations;

		public HostDte()
		{
			solution = new HostSolution(this);
			itemOperations = new HostItemOperations(this);
		}

		public Solution Solution => solution;
		public ItemOperations ItemOperations => itemOperations;
		/// <summary>
		/// Only Solution, ItemOperations and DTE do anything in this stub, and the solution starts
		/// with no projects until HostSolution.AddFromFile adds one.
		/// </summary>
		public DTE DTE => this;

		/// <summary>
		/// Each member from here on throws NotImplementedException, whereas the Visual Studio DTE
		/// carries out the call or returns the IDE's state, such as its name, version, windows or
		/// active document.
		/// </summary>
		public void Quit() => throw new NotImplementedException();
		public object GetObject(string Name) => throw new NotImplementedException();
		public Window OpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
		public void ExecuteCommand(string CommandName, string CommandArgs = "") => throw new NotImplementedException();
		public wizardResult LaunchWizard(string VSZFile, ref object[] ContextParams) => throw new NotImplementedException();
		public string SatelliteDllPath(string Path, string Name) => throw new NotImplementedException();
		public string Name => throw new NotImplementedException();
		public string FileName => throw new NotImplementedException();
		public string Version => throw new NotImplementedException();
		public object CommandBars => throw new NotImplementedException();
		public Windows Windows => throw new NotImplementedException();
		public Events Events => throw new NotImplementedException();
		public AddIns AddIns => throw new NotImplementedException();
		public Window MainWindow => throw new NotImplementedException();
		public Window ActiveWindow => throw new NotImplementedException();
		public vsDisplay DisplayMode { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public Commands Commands => throw new NotImplementedException();
		public Properties get_Properties(string Category, string Page) => throw new NotImplementedException();
		public SelectedItems SelectedItems => throw new NotImplementedException();
		public string CommandLineArguments => throw new NotImplementedException();
		public bool get_IsOpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
		public int LocaleID => throw new NotImplementedException();
		public WindowConfigurations WindowConfigurations => throw new NotImplementedException();
		public Documents Documents => throw new NotImplementedException();
		public Document ActiveDocument => throw new NotImplementedException();
		public Globals Globals => throw new NotImplementedException();
		public StatusBar StatusBar => throw new NotImplementedException();
		public string FullName => throw new NotImplementedException();
		public bool UserControl { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public ObjectExtenders ObjectExtenders => throw new NotImplementedException();
		public Find Find => throw new NotImplementedException();
		public vsIDEMode Mode => throw new NotImplementedException();
		public UndoContext UndoContext => throw new NotImplementedException();
		public Macros Macros => throw new NotImplementedException();
		public object ActiveSolutionProjects => throw new NotImplementedException();
		public DTE MacrosIDE => throw new NotImplementedException();
		public string RegistryRoot => throw new NotImplementedException();
		public DTE Application => throw new NotImplementedException();
		public ContextAttributes ContextAttributes => throw new NotImplementedException();
		public SourceControl SourceControl => throw new NotImplementedException();
		public bool SuppressUI { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public Debugger Debugger => throw new NotImplementedException();
		public string Edition => throw new NotImplementedException();
	}
}
