using EnvDTE;

using IBM.Data.Tools.Task.Common;

namespace IBM.Data.Tools.Provider.Package.Common
{
	/// <summary>
	/// The host's services that the add-in uses. The host sets them when it loads the package.
	/// </summary>
	public static class VSServiceProvider
	{
		/// <summary>The IDE's automation object.</summary>
		public static DTE DteInst { get; set; }

		/// <summary>The task manager that tracks the commands the add-in runs.</summary>
		public static TaskManager TaskManagerInst { get; set; }
	}
}
