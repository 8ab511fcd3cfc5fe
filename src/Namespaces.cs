// Namespaces that the provider files import but that hold nothing this project uses.
namespace IBM.Data.Tools.IBMObjects { }
namespace IBM.Data.Tools.Utilities.DB2.Common { }
