namespace IBM.Data.Tools.Utilities.Common
{
	/// <summary>
	/// String helpers.
	/// </summary>
	public static class StringHelper
	{
		/// <summary>True when s is not null and holds more than white space.</summary>
		public static bool HasText(string s)
		{
			return s != null && s.Trim().Length != 0;
		}

		/// <summary>
		/// Readies a statement for a string literal in generated code: line breaks and tabs become
		/// spaces, the ends are trimmed and each double quote is doubled, which both a C# verbatim
		/// string and a VB string read as one quote.
		/// </summary>
		public static void SweepCommandText(ref string commandText)
		{
			commandText = commandText.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ').Trim();
			commandText = commandText.Replace("\"", "\"\"");
		}
	}
}
