using System.Text;

namespace IBM.Data.Tools.db2vcmui.nongui.utilities
{
	/// <summary>
	/// File-name helpers.
	/// </summary>
	public static class FileUtil
	{
		/// <summary>
		/// Makes name usable both as a file name and as an identifier in generated code: every
		/// character other than a letter, digit or underscore becomes an underscore, and a leading
		/// digit gets an underscore before it. For example, "my table" gives "my_table" and "1st"
		/// gives "_1st".
		/// </summary>
		public static void fixNameToFileFriendlyCodeGen(ref string name)
		{
			StringBuilder fixedName = new StringBuilder(name.Length + 1);

			foreach (char c in name)
			{
				fixedName.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
			}

			if (fixedName.Length > 0 && char.IsDigit(fixedName[0]))
			{
				fixedName.Insert(0, '_');
			}

			name = fixedName.ToString();
		}
	}
}
