// Stands in for Visual Studio's data designer extensibility API (DDEX): a DataReader over the
// rows of an ADO.NET DataTable.
using System.Data;

namespace Microsoft.VisualStudio.Data.AdoDotNet
{
    /// <summary>Reads the rows of a DataTable.</summary>
    public class AdoDotNetDataTableReader : DataReader
    {
        private readonly DataTableReader reader;

        public AdoDotNetDataTableReader(DataTable dataTable)
        {
            reader = dataTable.CreateDataReader();
        }

        public override bool Read()
        {
            return reader.Read();
        }

        public override int ItemCount
        {
            get { return reader.FieldCount; }
        }

        public override string GetItemName(int index)
        {
            return reader.GetName(index);
        }

        public override object GetItem(int index)
        {
            return reader.GetValue(index);
        }

        public override object GetItem(string name)
        {
            return reader[name];
        }

        public override void Close()
        {
            reader.Close();
        }
    }
}
