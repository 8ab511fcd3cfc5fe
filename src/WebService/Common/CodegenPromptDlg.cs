using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.WebService.Common
{
	/// <summary>
	/// Asks for the password of a connection whose connection string has a user but no password,
	/// because the generated code connects with that connection string.
	/// </summary>
	public class CodegenPromptDlg : Form
	{
		private readonly DbConnection connection;
		private readonly TextBox userBox;
		private readonly TextBox passwordBox;

		/// <summary>A prompt for connection, which DbConn hands back with the password set.</summary>
		public CodegenPromptDlg(DbConnection connection)
		{
			this.connection = connection;

			Text = "Password";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 150);

			Label message = new Label();
			message.Text = "The generated code connects with this user. Enter the password:";
			message.Location = new Point(12, 12);
			message.Size = new Size(336, 20);
			Controls.Add(message);

			Label userLabel = new Label();
			userLabel.Text = "User ID:";
			userLabel.Location = new Point(12, 45);
			userLabel.Size = new Size(90, 20);
			Controls.Add(userLabel);

			userBox = new TextBox();
			userBox.Location = new Point(106, 42);
			userBox.Size = new Size(242, 22);
			Controls.Add(userBox);

			Label passwordLabel = new Label();
			passwordLabel.Text = "Password:";
			passwordLabel.Location = new Point(12, 77);
			passwordLabel.Size = new Size(90, 20);
			Controls.Add(passwordLabel);

			passwordBox = new TextBox();
			passwordBox.UseSystemPasswordChar = true;
			passwordBox.Location = new Point(106, 74);
			passwordBox.Size = new Size(242, 22);
			Controls.Add(passwordBox);

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(192, 114);
			Controls.Add(okButton);

			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(273, 114);
			Controls.Add(cancelButton);

			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		/// <summary>The user to connect as.</summary>
		public string UserID
		{
			get { return userBox.Text; }
			set { userBox.Text = value; }
		}

		/// <summary>
		/// The connection, its connection string now holding the user ID and the password entered.
		/// It is opened once to check them, so a wrong password throws here.
		/// </summary>
		public DbConnection DbConn
		{
			get
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();

				builder.ConnectionString = connection.ConnectionString;
				builder["User ID"] = UserID;
				builder["Password"] = passwordBox.Text;

				connection.ConnectionString = builder.ConnectionString;
				connection.Open();
				connection.Close();

				return connection;
			}
		}
	}
}
