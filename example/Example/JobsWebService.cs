// The web service jobs. As the host, each job opens a web site (a folder it makes: App_Code with one
// code file, one .asmx page) in the IDE's stand-in, then asks the connection's web service provider
// to generate a service into it, and prints what was written. The IDE's user is not here: the
// dialogs and message boxes are answered by DialogAnswerer, which prints each answer it gives.
// Windows Forms needs a display: run the example under xvfb-run.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using EnvDTE;
using Microsoft.VisualStudio.Data.Host;

using IBM.Data.Informix;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.WebService.Common;

namespace Example
{
    public static partial class Jobs
    {
        /// <summary>
        /// A service for "select * from customer": the dialog shows the select, insert, update and
        /// delete statements, and OK writes the service. Args: [cs|vb], the site's language.
        /// </summary>
        public static void WebServiceConfigure(Context ctx, string[] args)
        {
            HostDte dte = OpenWebSite(args.Length > 0 ? args[0] : "cs");
            bool result;

            using (new DialogAnswerer(DialogResult.OK, DialogResult.OK, null))
                result = ctx.Connection.MSWebServiceProvider.ConfigureWebService("informix", "customer", CustomerSelect(ctx.DbConnection));

            PrintSite(dte, result);
        }

        /// <summary>
        /// The XML_DECOMPOSEDOCUMENT service with its Shred method for the procedure order_total, on a
        /// connection whose string has no password, so the generator asks for it. Args: [cs|vb].
        /// </summary>
        public static void WebServiceShred(Context ctx, string[] args)
        {
            HostDte dte = OpenWebSite(args.Length > 0 ? args[0] : "cs");
            IfxConnectionStringBuilder settings = new IfxConnectionStringBuilder(ctx.DbConnection.ConnectionString);
            settings.Remove("Password");
            IfxConnection connection = new IfxConnection(settings.ConnectionString);
            connection.Open();
            IfxCommand command = new IfxCommand("order_total");
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = connection;
            bool result;

            Console.WriteLine("connection string: " + connection.ConnectionString);
            using (new DialogAnswerer(DialogResult.OK, DialogResult.OK, "informix"))
                result = ctx.Connection.MSWebServiceProvider.BuildServiceFiles("informix", "order_total", command, "informix^order1", "store_schema");
            connection.Close();

            PrintSite(dte, result);
        }

        /// <summary>
        /// Generates the customer service into a Visual Basic site twice; the second time the code
        /// file exists and the question whether to overwrite it is answered. Args: [no|yes].
        /// </summary>
        public static void WebServiceOverwrite(Context ctx, string[] args)
        {
            DialogResult answer = args.Length > 0 && args[0] == "yes" ? DialogResult.Yes : DialogResult.No;
            HostDte dte = OpenWebSite("vb");
            bool first;
            bool second;

            using (new DialogAnswerer(DialogResult.OK, DialogResult.OK, null))
                first = ctx.Connection.MSWebServiceProvider.ConfigureWebService("informix", "customer", CustomerSelect(ctx.DbConnection));
            Console.WriteLine("first generation: " + first);
            using (new DialogAnswerer(DialogResult.OK, answer, null))
                second = ctx.Connection.MSWebServiceProvider.ConfigureWebService("informix", "customer", CustomerSelect(ctx.DbConnection));
            Console.WriteLine("second generation: " + second);

            PrintSite(dte, second);
        }

        /// <summary>
        /// Opens a service in the browser and precompiles the site. Nothing in the add-in calls these
        /// two methods, so the host reaches them on the provider's class. The programs they start are
        /// Windows paths (Internet Explorer, VS 2005's aspnet_compiler): here the task manager shows
        /// the command lines built, and the start fails.
        /// </summary>
        public static void WebServiceTasks(Context ctx, string[] args)
        {
            HostDte dte = OpenWebSite("cs");
            Project project = null;
            foreach (Project p in dte.Solution)
                project = p;

            if (Environment.GetEnvironmentVariable("VS80COMNTOOLS") == null)
            {
                // What Visual Studio 2005's setup puts in the environment.
                Environment.SetEnvironmentVariable("VS80COMNTOOLS", @"C:\Program Files\Microsoft Visual Studio 8\Common7\Tools\");
                Console.WriteLine(@"VS80COMNTOOLS set to C:\Program Files\Microsoft Visual Studio 8\Common7\Tools\");
            }

            Type service = ctx.Connection.MSWebServiceProvider.GetType();
            object browsed = service.GetMethod("OpenWebServiceInBrowser").Invoke(null, new object[] { project, "Hello" });
            object compiled = service.GetMethod("RunAspnetCompiler").Invoke(null, new object[] { project });

            Console.WriteLine("OpenWebServiceInBrowser: " + browsed);
            Console.WriteLine("RunAspnetCompiler: " + compiled);
            foreach (TaskExecuteCommand task in VSServiceProvider.TaskManagerInst.Tasks)
                Console.WriteLine("task: " + task.Command + " " + task.Arguments);
            Console.WriteLine("(both programs are Windows paths that do not exist here: their start fails, so both return False)");
        }

        private static IfxCommand CustomerSelect(IfxConnection connection)
        {
            IfxCommand command = new IfxCommand("select * from customer");
            command.Connection = connection;
            return command;
        }

        /// <summary>
        /// Makes a web site folder (App_Code with Hello.cs or Hello.vb, and Hello.asmx), opens it in a
        /// new IDE stand-in and hands that to the add-in as the host does.
        /// </summary>
        private static HostDte OpenWebSite(string language)
        {
            string folder = Path.Combine(Path.GetTempPath(), "website_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Path.Combine(folder, "App_Code"));
            // The add-in finds App_Code and writes into App_code: a case-blind disk, imitated by a link.
            System.Diagnostics.Process.Start(new ProcessStartInfo("ln", "-s App_Code \"" + Path.Combine(folder, "App_code") + "\"") { UseShellExecute = false }).WaitForExit();

            if (language == "vb")
            {
                File.WriteAllText(Path.Combine(folder, "App_Code", "Hello.vb"),
                    "Imports System.Web.Services\r\n\r\n<WebService()> _\r\nPublic Class Hello\r\n    Inherits WebService\r\n\r\n" +
                    "    <WebMethod()> _\r\n    Public Function Greet() As String\r\n        Return \"Hello\"\r\n    End Function\r\nEnd Class\r\n");
                File.WriteAllText(Path.Combine(folder, "Hello.asmx"), "<%@ WebService Language=\"vb\" CodeBehind=\"~/App_Code/Hello.vb\" Class=\"Hello\" %>\r\n");
            }
            else
            {
                File.WriteAllText(Path.Combine(folder, "App_Code", "Hello.cs"),
                    "using System.Web.Services;\r\n\r\n[WebService]\r\npublic class Hello : WebService\r\n{\r\n" +
                    "    [WebMethod]\r\n    public string Greet()\r\n    {\r\n        return \"Hello\";\r\n    }\r\n}\r\n");
                File.WriteAllText(Path.Combine(folder, "Hello.asmx"), "<%@ WebService Language=\"c#\" CodeBehind=\"~/App_Code/Hello.cs\" Class=\"Hello\" %>\r\n");
            }

            HostDte dte = new HostDte();
            dte.Solution.AddFromFile(folder);
            VSServiceProvider.DteInst = dte;
            VSServiceProvider.TaskManagerInst = new TaskManager();
            Console.WriteLine("web site opened: " + folder);
            return dte;
        }

        /// <summary>The result, the project's items, and the files opened in the editor with their .asmx page.</summary>
        private static void PrintSite(HostDte dte, bool result)
        {
            Console.WriteLine("result: " + result);
            foreach (Project project in dte.Solution)
            {
                Console.WriteLine("project " + project.Name + " " + project.FullName + ":");
                PrintItems(project.ProjectItems, "  ");
            }

            foreach (string file in ((HostItemOperations)dte.ItemOperations).OpenedFiles)
            {
                string code = HostProject.ToLocalPath(file);
                string asmx = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(code)), Path.GetFileNameWithoutExtension(code) + ".asmx");
                Console.WriteLine("opened in the editor: " + file);
                Console.WriteLine("---- " + Path.GetFileName(asmx));
                Console.Write(File.ReadAllText(asmx));
                Console.WriteLine("---- " + Path.GetFileName(code));
                Console.Write(File.ReadAllText(code));
                Console.WriteLine("----");
            }
        }

        private static void PrintItems(ProjectItems items, string indent)
        {
            foreach (ProjectItem item in items)
            {
                Console.WriteLine(indent + item.Name);
                PrintItems(item.ProjectItems, indent + "  ");
            }
        }

        /// <summary>
        /// Answers the add-in's dialogs and message boxes in the user's place, from a timer that ticks
        /// in their modal loops: the web service dialog with dialogAnswer, the password prompt with
        /// password and OK, a message box with messageAnswer.
        /// </summary>
        private sealed class DialogAnswerer : IDisposable
        {
            private readonly Timer timer = new Timer();
            private readonly List<Form> answered = new List<Form>();
            private readonly DialogResult dialogAnswer;
            private readonly DialogResult messageAnswer;
            private readonly string password;

            public DialogAnswerer(DialogResult dialogAnswer, DialogResult messageAnswer, string password)
            {
                this.dialogAnswer = dialogAnswer;
                this.messageAnswer = messageAnswer;
                this.password = password;
                timer.Interval = 100;
                timer.Tick += OnTick;
                timer.Start();
            }

            private void OnTick(object sender, EventArgs e)
            {
                List<Form> forms = new List<Form>();
                foreach (Form form in Application.OpenForms)
                    forms.Add(form);

                foreach (Form form in forms)
                {
                    if (!form.Visible || answered.Contains(form))
                        continue;
                    answered.Add(form);

                    MSWebServiceDlg dialog = form as MSWebServiceDlg;
                    CodegenPromptDlg prompt = form as CodegenPromptDlg;
                    if (dialog != null)
                    {
                        Console.WriteLine("dialog \"" + dialog.Text + "\": site " + dialog.SelectedProject + ", service " + dialog.WsNameVal);
                        Console.WriteLine("  select [" + dialog.IncudeSelect + "] " + dialog.SelectStmt);
                        Console.WriteLine("  insert [" + dialog.IncludeInsert + "] " + dialog.InsertStmt);
                        Console.WriteLine("  update [" + dialog.IncludeUpdate + "] " + dialog.UpdateStmt);
                        Console.WriteLine("  delete [" + dialog.IncludeDelete + "] " + dialog.DeleteStmt);
                        Console.WriteLine("  answered " + dialogAnswer);
                        dialog.DialogResult = dialogAnswer;
                    }
                    else if (prompt != null)
                    {
                        foreach (Control control in prompt.Controls)
                        {
                            TextBox box = control as TextBox;
                            if (box != null && box.UseSystemPasswordChar)
                                box.Text = password;
                        }
                        Console.WriteLine("password prompt for user " + prompt.UserID + ": password typed, answered OK");
                        prompt.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        Console.WriteLine("message box \"" + form.Text + "\": answered " + messageAnswer);
                        form.DialogResult = messageAnswer;
                    }
                }
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
