// Stands in for the Informix .NET provider's IfxDataAdapter.
using System;
using System.Data.Common;

namespace IBM.Data.Informix
{
    /// <summary>Fills data sets from an IfxCommand and writes their changes back.</summary>
    public class IfxDataAdapter : DbDataAdapter
    {
        public IfxDataAdapter()
        {
        }

        public IfxDataAdapter(IfxCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        /// <summary>Raised before each row is written; a command builder supplies missing commands here.</summary>
        internal event EventHandler<RowUpdatingEventArgs> RowUpdating;

        public new IfxCommand SelectCommand
        {
            get { return (IfxCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new IfxCommand InsertCommand
        {
            get { return (IfxCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new IfxCommand UpdateCommand
        {
            get { return (IfxCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new IfxCommand DeleteCommand
        {
            get { return (IfxCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            EventHandler<RowUpdatingEventArgs> handler = RowUpdating;
            if (handler != null)
                handler(this, value);
            base.OnRowUpdating(value);
        }
    }
}
