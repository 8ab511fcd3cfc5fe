using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.WebService.Common
{
	/// <summary>
	/// Shows the web site, the service name and the select, insert, update and delete statements of
	/// a web service to be generated. The user can edit each statement and choose which ones become
	/// methods.
	/// </summary>
	public class MSWebServiceDlg : Form
	{
		private readonly TextBox projectBox;
		private readonly TextBox nameBox;
		private readonly CheckBox selectCheck;
		private readonly TextBox selectBox;
		private readonly CheckBox insertCheck;
		private readonly TextBox insertBox;
		private readonly CheckBox updateCheck;
		private readonly TextBox updateBox;
		private readonly CheckBox deleteCheck;
		private readonly TextBox deleteBox;
		private readonly CheckBox ajaxCheck;

		/// <summary>A dialog for a service on vsConnection's data source, all statements empty and unchecked.</summary>
		public MSWebServiceDlg(VSConnection vsConnection)
		{
			int y = 12;

			Text = "Web Service";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(520, 520);

			projectBox = AddTextRow("Web site:", ref y);
			projectBox.ReadOnly = true;
			nameBox = AddTextRow("Web service name:", ref y);

			selectBox = AddStatement("Select method", ref y, out selectCheck);
			insertBox = AddStatement("Insert method", ref y, out insertCheck);
			updateBox = AddStatement("Update method", ref y, out updateCheck);
			deleteBox = AddStatement("Delete method", ref y, out deleteCheck);

			ajaxCheck = new CheckBox();
			ajaxCheck.Text = "Allow calls from script (Ajax)";
			ajaxCheck.Location = new Point(12, y);
			ajaxCheck.Size = new Size(300, 22);
			Controls.Add(ajaxCheck);

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(352, 484);
			Controls.Add(okButton);

			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(436, 484);
			Controls.Add(cancelButton);

			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		/// <summary>The web site the service goes into.</summary>
		public string SelectedProject
		{
			get { return projectBox.Text; }
			set { projectBox.Text = value; }
		}

		/// <summary>The name of the service class and its files.</summary>
		public string WsNameVal
		{
			get { return nameBox.Text; }
			set { nameBox.Text = value; }
		}

		public string SelectStmt
		{
			get { return selectBox.Text; }
			set { selectBox.Text = value; }
		}

		public string InsertStmt
		{
			get { return insertBox.Text; }
			set { insertBox.Text = value; }
		}

		public string UpdateStmt
		{
			get { return updateBox.Text; }
			set { updateBox.Text = value; }
		}

		public string DeleteStmt
		{
			get { return deleteBox.Text; }
			set { deleteBox.Text = value; }
		}

		/// <summary>Whether the service gets a Select method.</summary>
		public bool IncudeSelect
		{
			get { return selectCheck.Checked; }
			set { selectCheck.Checked = value; }
		}

		public bool IncludeInsert
		{
			get { return insertCheck.Checked; }
			set { insertCheck.Checked = value; }
		}

		public bool IncludeUpdate
		{
			get { return updateCheck.Checked; }
			set { updateCheck.Checked = value; }
		}

		public bool IncludeDelete
		{
			get { return deleteCheck.Checked; }
			set { deleteCheck.Checked = value; }
		}

		/// <summary>Whether script in the browser may call the service (the ScriptService attribute).</summary>
		public bool IncludeAjax
		{
			get { return ajaxCheck.Checked; }
		}

		private TextBox AddTextRow(string caption, ref int y)
		{
			Label label = new Label();
			label.Text = caption;
			label.Location = new Point(12, y + 3);
			label.Size = new Size(120, 20);
			Controls.Add(label);

			TextBox box = new TextBox();
			box.Location = new Point(136, y);
			box.Size = new Size(372, 22);
			Controls.Add(box);

			y += 30;
			return box;
		}

		private TextBox AddStatement(string caption, ref int y, out CheckBox check)
		{
			check = new CheckBox();
			check.Text = caption;
			check.Location = new Point(12, y);
			check.Size = new Size(300, 22);
			Controls.Add(check);

			TextBox box = new TextBox();
			box.Multiline = true;
			box.ScrollBars = ScrollBars.Vertical;
			box.Location = new Point(12, y + 24);
			box.Size = new Size(496, 62);
			Controls.Add(box);

			y += 94;
			return box;
		}
	}
}
