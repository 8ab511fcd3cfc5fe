using System.Data.Common;

using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.WebService.Common
{
	/// <summary>
	/// Generates ASP.NET web services for the objects of one connection. A data source that can
	/// generate them derives from this class; the base generates none.
	/// </summary>
	public abstract class MSWebService
	{
		private readonly VSConnection vsConnInst;

		protected MSWebService(VSConnection connection)
		{
			vsConnInst = connection;
		}

		/// <summary>The connection the services are generated for.</summary>
		public VSConnection VsConnInst
		{
			get { return vsConnInst; }
		}

		/// <summary>
		/// Writes the service for a stored procedure command that decomposes an XML document; false
		/// when nothing was written.
		/// </summary>
		public virtual bool BuildServiceFiles(string schemaName, string objectName, DbCommand command, string documentParameters, string xmlSchemaName)
		{
			return false;
		}

		/// <summary>
		/// Lets the user choose the statements of a service for command's object, then writes it;
		/// false when nothing was written.
		/// </summary>
		public virtual bool ConfigureWebService(string schemaName, string objectName, DbCommand command)
		{
			return false;
		}
	}
}
