using System.Collections.Generic;

namespace IBM.Data.Tools.db2vcmui.nongui.utilities
{
	/// <summary>
	/// The add-in's message texts, looked up by key.
	/// </summary>
	public static class CNLS
	{
		private static readonly Dictionary<string, string> strings = new Dictionary<string, string>
		{
			{ "ErrorMsgWSTitle", "Web Service Generation" },
			{ "GenerateWebMethods", "Generate Web Methods" },
			{ "IncorrectPwd", "The password could not be used to connect. The web service is generated with the connection as it was." },
			{ "OpenWebSiteMessage", "Open a web site in the solution before generating a web service." },
			{ "OverwriteMsg", "The web service code file already exists. Do you want to overwrite it?" },
		};

		/// <summary>The text for key, or null for a key that has none.</summary>
		public static string loadString(string key)
		{
			string text;

			strings.TryGetValue(key, out text);

			return text;
		}
	}
}
