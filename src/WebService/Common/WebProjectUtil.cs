using System;
using System.Collections;

using EnvDTE;

using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.WebService.Common
{
	/// <summary>
	/// Finds the web sites open in the IDE.
	/// </summary>
	public static class WebProjectUtil
	{
		/// <summary>The project kind the IDE gives web sites.</summary>
		private const string WebSiteProjectKind = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";

		/// <summary>
		/// The web-site projects (EnvDTE.Project) of the open solution, in solution order. False, with
		/// a message for the user, when there is none.
		/// </summary>
		public static bool FindWebProjects(out ArrayList projects, out string message)
		{
			projects = new ArrayList();
			message = null;

			foreach (Project project in VSServiceProvider.DteInst.Solution)
			{
				if (string.Compare(project.Kind, WebSiteProjectKind, StringComparison.OrdinalIgnoreCase) == 0)
				{
					projects.Add(project);
				}
			}

			if (projects.Count == 0)
			{
				message = CNLS.loadString("OpenWebSiteMessage");
				return false;
			}

			return true;
		}
	}
}
