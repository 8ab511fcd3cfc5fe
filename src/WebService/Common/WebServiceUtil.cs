namespace IBM.Data.Tools.WebService.Common
{
	/// <summary>
	/// Templates of the files a generated web service consists of besides its code.
	/// </summary>
	public static class WebServiceUtil
	{
		/// <summary>
		/// The .asmx page of a C# service: {0} language, {1} code file name, {2} its extension,
		/// {3} namespace, {4} class.
		/// </summary>
		public static readonly string asmx = "<%@ WebService Language=\"{0}\" CodeBehind=\"~/App_Code/{1}.{2}\" Class=\"{3}.{4}\" %>\r\n";

		/// <summary>
		/// The .asmx page of a VB service: {0} language, {1} code file name, {2} namespace, {3} class.
		/// </summary>
		public static readonly string asmxVb = "<%@ WebService Language=\"{0}\" CodeBehind=\"~/App_Code/{1}.vb\" Class=\"{2}.{3}\" %>\r\n";

		/// <summary>The .asmx page's resources: none.</summary>
		public static readonly string asmxResx =
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
			"<root>\r\n" +
			"  <resheader name=\"resmimetype\">\r\n" +
			"    <value>text/microsoft-resx</value>\r\n" +
			"  </resheader>\r\n" +
			"  <resheader name=\"version\">\r\n" +
			"    <value>2.0</value>\r\n" +
			"  </resheader>\r\n" +
			"  <resheader name=\"reader\">\r\n" +
			"    <value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value>\r\n" +
			"  </resheader>\r\n" +
			"  <resheader name=\"writer\">\r\n" +
			"    <value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value>\r\n" +
			"  </resheader>\r\n" +
			"</root>\r\n";

		/// <summary>
		/// Web.config of a new site. It goes through string.Format without arguments, so it holds no
		/// placeholders and no single braces.
		/// </summary>
		public static readonly string webConfig =
			"<?xml version=\"1.0\"?>\r\n" +
			"<configuration>\r\n" +
			"  <system.web>\r\n" +
			"    <compilation debug=\"true\" />\r\n" +
			"  </system.web>\r\n" +
			"</configuration>\r\n";

		/// <summary>
		/// Web.config that replaces the one of a C# site, whose pages default to C#. Formatted as
		/// webConfig is.
		/// </summary>
		public static readonly string webConfig1 =
			"<?xml version=\"1.0\"?>\r\n" +
			"<configuration>\r\n" +
			"  <system.web>\r\n" +
			"    <compilation debug=\"true\" defaultLanguage=\"c#\" />\r\n" +
			"  </system.web>\r\n" +
			"</configuration>\r\n";
	}
}
