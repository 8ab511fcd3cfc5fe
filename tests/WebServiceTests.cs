/*
 * Runs the add-in's web service generation against a web site folder registered with a host DTE
 * object. Each test checks the files written, the files opened, and that generated C# compiles and
 * runs. Each test connects to a new server file, and OpenSite replaces the static DteInst and
 * TaskManagerInst, so host state from earlier tests does not carry over. Windows opened during
 * generation are answered by an Answerer wrapped around the call in a using block. It records each
 * window in Seen, in the order the windows appeared, which is what tests index into.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.CSharp;
using Microsoft.VisualStudio.Data.Host;
using Mono.Data.Sqlite;
using IBM.Data.Informix;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.WebService.Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Web service generation into a web site opened in the IDE stand-in, with the dialogs and
    /// message boxes answered from a timer in the user's place. Needs MONO_IOMAP=all (the add-in
    /// writes backslash paths) and a display.
    /// </summary>
    public class WebServiceTests
    {
        /// <summary>A web site folder (App_Code with Hello.cs or Hello.vb, Hello.asmx) opened as the IDE's solution.</summary>
        private static string OpenSite(string language)
        {
            // A new folder name per call keeps the generated files of each test apart.
            string folder = Path.Combine(Path.GetTempPath(), "site_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "App_Code"));
            // The add-in finds App_Code and writes into App_code, as on a case-blind disk.
            Process.Start(new ProcessStartInfo("ln", "-s App_Code " + Path.Combine(folder, "App_code")) { UseShellExecute = false }).WaitForExit();
            // The empty Hello file's extension is the only language cue the site gives. The VB
            // test expects .vb output when it is vb.
            File.WriteAllText(Path.Combine(folder, "App_Code", "Hello." + language), "");
            File.WriteAllText(Path.Combine(folder, "Hello.asmx"), "");
            HostDte dte = new HostDte();
            // The folder is added to the solution so the generator finds an open web site. Without
            // it the generator shows a message and returns false, as the no-site test expects.
            dte.Solution.AddFromFile(folder);
            // Both statics are replaced here. The new TaskManager starts with no tasks, which the
            // browser test's count of two depends on.
            VSServiceProvider.DteInst = dte;
            VSServiceProvider.TaskManagerInst = new TaskManager();
            return folder;
        }

        private static List<string> OpenedFiles()
        {
            // This cast holds only while DteInst is a HostDte, so it must be called after
            // OpenSite.
            return ((HostItemOperations)VSServiceProvider.DteInst.ItemOperations).OpenedFiles;
        }

        private static IfxCommand CustomerSelect(VSConnection conn)
        {
            // A fresh command per call; it runs the whole customer table through the generating
            // connection.
            IfxCommand command = new IfxCommand("select * from customer");
            command.Connection = conn.DbConnectionInst;
            return command;
        }

        private static CompilerResults Compile(string code)
        {
            // These are the references the generated service needs to build, plus the provider
            // assembly loaded from its file location.
            CompilerParameters parameters = new CompilerParameters(new[]
            {
                "System.dll", "System.Data.dll", "System.Xml.dll", "System.Web.dll", "System.Web.Services.dll",
                "System.Web.Extensions.dll", typeof(IfxConnection).Assembly.Location
            });
            // In-memory output lets the tests take CompiledAssembly and reflect over it directly.
            parameters.GenerateInMemory = true;
            return new CSharpCodeProvider().CompileAssemblyFromSource(parameters, code);
        }

        private static string Errors(CompilerResults results)
        {
            string text = "";
            // Each CompilerError's text, with its location, goes on its own line, so a failed
            // assertion shows every error.
            foreach (CompilerError error in results.Errors)
                text += error + "\n";
            return text;
        }

        [Fact]
        public void ConfigureWebService_WritesACSharpServiceThatCompilesAndRuns()
        {
            VSConnection conn = Server.Connect();
            string site = OpenSite("cs");
            bool result;

            // OK answers the dialog and any message box, and no password is typed.
            using (Answerer answerer = new Answerer(DialogResult.OK, DialogResult.OK, null))
            {
                result = conn.MSWebServiceProvider.ConfigureWebService("informix", "customer", CustomerSelect(conn));
                // Exactly one window must open: the dialog, named schema_table, with insert,
                // update and delete all checked.
                Assert.Equal(new[] { "dialog informix_customer insert:True update:True delete:True" }, answerer.Seen);
            }

            Assert.True(result);
            string code = Path.Combine(site, "App_Code", "informix_customer.cs");
            // The path is recorded in backslash form under App_code, the lowercase spelling the
            // symlink serves, while the file is read back through App_Code.
            Assert.Equal(new[] { site.Replace('/', '\\') + "\\App_code\\informix_customer.cs" }, OpenedFiles());
            Assert.Contains("Class=\"informix_customer.informix_customer\"", File.ReadAllText(Path.Combine(site, "informix_customer.asmx")));
            // The generator must also write a resource file next to the .asmx.
            Assert.True(File.Exists(Path.Combine(site, "informix_customer.asmx.resx")));
            Assert.Contains("<compilation", File.ReadAllText(Path.Combine(site, "Web.config")));

            CompilerResults compiled = Compile(File.ReadAllText(code));
            Assert.False(compiled.Errors.HasErrors, Errors(compiled));
            Type service = compiled.CompiledAssembly.GetType("informix_customer.informix_customer");
            foreach (string method in new[] { "Insert", "Update", "Delete" })
                Assert.NotNull(service.GetMethod(method));
            // Select runs on a new service instance against the server file named in the generated
            // code, and must return all three customer rows.
            DataSet rows = (DataSet)service.GetMethod("Select").Invoke(Activator.CreateInstance(service), null);
            Assert.Equal(3, rows.Tables[0].Rows.Count);
        }

        [Fact]
        public void ConfigureWebService_NoPassword_EveryMethodTakesThePromptedOne()
        {
            VSConnection conn = Server.Connect();
            string site = OpenSite("cs");
            // The same database file is opened without a password, so the generator has to ask for
            // one.
            IfxConnection noPassword = new IfxConnection("Database=" + conn.DbConnectionInst.Database + ";Server=ids_stub;User ID=informix");
            noPassword.Open();
            IfxCommand command = new IfxCommand("select * from customer");
            command.Connection = noPassword;

            // The prompt's password box will receive secret.
            using (Answerer answerer = new Answerer(DialogResult.OK, DialogResult.OK, "secret"))
            {
                Assert.True(conn.MSWebServiceProvider.ConfigureWebService("informix", "customer", command));
                // Seen[0] is the dialog; the second window must be the password prompt for user
                // informix.
                Assert.Equal("prompt informix", answerer.Seen[1]);
            }

            // Every ConnectionString literal in the generated code is collected; there must be
            // four, each carrying the prompted password.
            MatchCollection strings = Regex.Matches(File.ReadAllText(Path.Combine(site, "App_Code", "informix_customer.cs")), "ConnectionString = \"([^\"]*)\"");
            Assert.Equal(4, strings.Count);
            foreach (Match m in strings)
                Assert.Contains("password=secret", m.Groups[1].Value.ToLowerInvariant());
        }

        [Fact]
        public void ConfigureWebService_Cancel_WritesNothing()
        {
            VSConnection conn = Server.Connect();
            string site = OpenSite("cs");

            // Cancelling the dialog must stop generation before anything is written.
            using (new Answerer(DialogResult.Cancel, DialogResult.OK, null))
                conn.MSWebServiceProvider.ConfigureWebService("informix", "customer", CustomerSelect(conn));

            // Directory.GetFiles lists files only, so the App_Code folder and its symlink do not
            // appear. Only the files OpenSite made may remain.
            Assert.Equal(new[] { "Hello.cs" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(site, "App_Code")), Path.GetFileName));
            Assert.Equal(new[] { "Hello.asmx" }, Array.ConvertAll(Directory.GetFiles(site), Path.GetFileName));
            Assert.Empty(OpenedFiles());
        }

        [Fact]
        public void ConfigureWebService_NoWebSiteOpen_ShowsTheMessageAndReturnsFalse()
        {
            VSConnection conn = Server.Connect();
            // A new HostDte with no solution added means no web site is open.
            VSServiceProvider.DteInst = new HostDte();

            using (Answerer answerer = new Answerer(DialogResult.OK, DialogResult.OK, null))
            {
                Assert.False(conn.MSWebServiceProvider.ConfigureWebService("informix", "customer", CustomerSelect(conn)));
                // A single message box must open, with the resource-loaded title, and no dialog
                // before it.
                Assert.Equal(new[] { "message " + CNLS.loadString("ErrorMsgWSTitle") }, answerer.Seen);
            }
        }

        [Fact]
        public void BuildServiceFiles_DecompositionProcedure_AsksThePasswordAndBindsTheDocument()
        {
            VSConnection conn = Server.Connect();
            string path = conn.DbConnectionInst.Database;
            // The procedure is inserted straight into the server file before the site is opened.
            // Its six parameters match the ones the generator binds.
            using (SqliteConnection db = new SqliteConnection("Data Source=" + path))
            {
                db.Open();
                SqliteCommand cmd = db.CreateCommand();
                cmd.CommandText = "insert into sysprocedures values ('decompose_doc', 'informix', 50, 'O', 6, 't', null, null, 'I', 2, 0);" +
                    "insert into sysprocbody values (50, 'T', 1, 'create procedure informix.decompose_doc(RSCHEMA varchar(128), XMLSCHEMANAME varchar(128), " +
                    "XMLDOC lvarchar, DOCUMENTID varchar(255), VALIDATION integer, DOCSTORE varchar(255)) returning integer; return 0; end procedure;')";
                cmd.ExecuteNonQuery();
            }
            string site = OpenSite("cs");
            IfxConnection noPassword = new IfxConnection("Database=" + path + ";Server=ids_stub;User ID=informix");
            noPassword.Open();
            IfxCommand command = new IfxCommand("decompose_doc");
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = noPassword;
            bool result;

            using (Answerer answerer = new Answerer(DialogResult.OK, DialogResult.OK, "secret"))
            {
                // The assertions below show how "store^order1" is used: it is split at ^ into
                // RSCHEMA store and DOCUMENTID order1. store_schema becomes XMLSCHEMANAME.
                result = conn.MSWebServiceProvider.BuildServiceFiles("informix", "decompose_doc", command, "store^order1", "store_schema");
                // Only the password prompt opens here; this path shows no web service dialog.
                Assert.Equal(new[] { "prompt informix" }, answerer.Seen);
            }

            Assert.True(result);
            string code = File.ReadAllText(Path.Combine(site, "App_Code", "informix_decompose_doc.cs"));
            // Case is ignored, but the prompted password must follow the user id at the end of the
            // string.
            Assert.Matches("(?i)ConnectionString = \".*;user id=informix;password=secret\";", code);
            Assert.Contains("public virtual DataSet Shred(", code);
            Assert.Contains("Parameters.Add(\"RSCHEMA\", IfxType.VarChar).Value =\"store\"", code);
            Assert.Contains("Parameters.Add(\"XMLSCHEMANAME\", IfxType.VarChar).Value =\"store_schema\"", code);
            Assert.Contains("Parameters.Add(\"DOCUMENTID\", IfxType.VarChar).Value =\"order1\"", code);
            // VALIDATION is bound to 1 and DOCSTORE to DBNull.Value. XMLDOC is the only value that
            // comes from the generated method's own argument.
            Assert.Contains("Parameters.Add(\"VALIDATION\", IfxType.Integer).Value =1", code);
            Assert.Contains("Parameters.Add(\"DOCSTORE\", IfxType.VarChar).Value =DBNull.Value", code);
            Assert.Contains("Parameters.Add(\"XMLDOC\", IfxType.LVarChar).Value = XMLDOC_param", code);
            // The procedure's return value must not appear in the generated code.
            Assert.DoesNotContain("RETURN", code);
            // The .asmx names the class XML_DECOMPOSEDOCUMENT, not schema_name as the file names
            // are.
            Assert.Contains("Class=\"XML_DECOMPOSEDOCUMENT.XML_DECOMPOSEDOCUMENT\"", File.ReadAllText(Path.Combine(site, "informix_decompose_doc.asmx")));
            // The generated decomposition service must compile like the table service.
            CompilerResults compiled = Compile(code);
            Assert.False(compiled.Errors.HasErrors, Errors(compiled));
        }

        [Fact]
        public void ConfigureWebService_VisualBasicSite_WritesVbAndAsksBeforeOverwriting()
        {
            VSConnection conn = Server.Connect();
            string site = OpenSite("vb");
            string code = Path.Combine(site, "App_Code", "informix_customer.vb");

            // This first generation writes the VB file that the second half of the test protects.
            using (new Answerer(DialogResult.OK, DialogResult.OK, null))
                Assert.True(conn.MSWebServiceProvider.ConfigureWebService("informix", "customer", CustomerSelect(conn)));
            string written = File.ReadAllText(code);
            Assert.Contains("Imports IBM.Data.Informix", written);
            Assert.Contains("Public Class informix_customer", written);
            // The table name inside a VB string literal has its quotes doubled.
            Assert.Contains("CommandText = \"INSERT INTO \"\"customer\"\"", written);
            // Insert, Update and Delete take each column's value whole and under a name of its own.
            MatchCollection methods = Regex.Matches(written, @"Function (?:Insert|Update|Delete)\(([^)]*)\)");
            // Each parameter list is checked for duplicate names and for the expected naming
            // pattern.
            Assert.Equal(3, methods.Count);
            foreach (Match method in methods)
            {
                List<string> names = new List<string>();
                foreach (Match p in Regex.Matches(method.Groups[1].Value, @"ByVal (\w+) As"))
                    names.Add(p.Groups[1].Value);
                Assert.Equal(names.Count, new HashSet<string>(names).Count);
                // A name is a customer column with an optional Original_ or IsNull_ prefix and the
                // _param suffix, so no value is split across parameters.
                Assert.All(names, n => Assert.Matches("^(Original_|IsNull_)?(customer_num|fname|lname|company|city)_param$", n));
            }
            Assert.Contains("Language=\"vb\" CodeBehind=\"~/App_Code/informix_customer.vb\"", File.ReadAllText(Path.Combine(site, "informix_customer.asmx")));

            // A marker replaces the generated file so the later check can tell whether it was
            // overwritten.
            File.WriteAllText(code, "kept");
            // No answers the message box, declining to overwrite.
            using (Answerer answerer = new Answerer(DialogResult.OK, DialogResult.No, null))
            {
                Assert.False(conn.MSWebServiceProvider.ConfigureWebService("informix", "customer", CustomerSelect(conn)));
                // Seen[0] is the dialog; the second window is the overwrite question, and
                // declining makes the call return false.
                Assert.Equal("message " + CNLS.loadString("GenerateWebMethods"), answerer.Seen[1]);
            }
            Assert.Equal("kept", File.ReadAllText(code));
        }

        [Fact]
        public void BrowserAndAspnetCompiler_RunTheirCommandLinesAsTasks()
        {
            VSConnection conn = Server.Connect();
            string site = OpenSite("cs");
            string name = Path.GetFileName(site);
            EnvDTE.Project project = null;
            // Only one project was added, so the last one enumerated is the site.
            foreach (EnvDTE.Project p in VSServiceProvider.DteInst.Solution)
                project = p;
            // The compiler path is derived from this value: two folders up from Common7\Tools,
            // then VC\aspnet_compiler.
            Environment.SetEnvironmentVariable("VS80COMNTOOLS", @"C:\Program Files\Microsoft Visual Studio 8\Common7\Tools\");
            // Both methods are static, so they are invoked with a null target.
            Type service = conn.MSWebServiceProvider.GetType();

            // Both programs are Windows paths that cannot start here, so both methods return false.
            Assert.Equal(false, service.GetMethod("OpenWebServiceInBrowser").Invoke(null, new object[] { project, "Hello" }));
            Assert.Equal(false, service.GetMethod("RunAspnetCompiler").Invoke(null, new object[] { project }));

            // Each launch attempt is queued as a task even though neither program starts.
            IList<TaskExecuteCommand> tasks = VSServiceProvider.TaskManagerInst.Tasks;
            Assert.Equal(2, tasks.Count);
            Assert.Equal(@"C:\Program Files\Internet Explorer\iexplore", tasks[0].Command);
            // The browser is pointed at localhost, the site folder's name and the Hello.asmx page.
            Assert.Equal("http://localhost/" + name + "/Hello.asmx", tasks[0].Arguments);
            Assert.Equal(@"C:\Program Files\Microsoft Visual Studio 8\VC\aspnet_compiler", tasks[1].Command);
            // The arguments start with a space, name the virtual path after the folder, and quote
            // the physical path in backslash form.
            Assert.Equal(" -v /" + name + " -p \"" + site.Replace('/', '\\') + "\"", tasks[1].Arguments);
        }

        /// <summary>
        /// Answers the dialogs and message boxes that open while it lives, from a timer that ticks in
        /// their modal loops, and notes each one in Seen.
        /// </summary>
        private sealed class Answerer : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks through the message loop, including the loop of a modal
            /// dialog, so it can close windows the code under test is waiting on.
            /// </summary>
            private readonly Timer timer = new Timer();
            /// <summary>
            /// Forms already handled are remembered, so a window still closing at the next tick is
            /// neither answered nor recorded twice.
            /// </summary>
            private readonly List<Form> answered = new List<Form>();
            private readonly DialogResult dialogAnswer;
            private readonly DialogResult messageAnswer;
            private readonly string password;

            public readonly List<string> Seen = new List<string>();

            public Answerer(DialogResult dialogAnswer, DialogResult messageAnswer, string password)
            {
                this.dialogAnswer = dialogAnswer;
                this.messageAnswer = messageAnswer;
                this.password = password;
                // Every 50 ms the open forms are checked again.
                timer.Interval = 50;
                timer.Tick += OnTick;
                timer.Start();
            }

            private void OnTick(object sender, EventArgs e)
            {
                // The open forms are copied first, because answering a modal form closes it and
                // changes Application.OpenForms during the loop.
                List<Form> forms = new List<Form>();
                foreach (Form form in Application.OpenForms)
                    forms.Add(form);
                foreach (Form form in forms)
                {
                    // Hidden forms are skipped so a window is handled only once it is shown.
                    if (!form.Visible || answered.Contains(form))
                        continue;
                    answered.Add(form);
                    MSWebServiceDlg dialog = form as MSWebServiceDlg;
                    CodegenPromptDlg prompt = form as CodegenPromptDlg;
                    if (dialog != null)
                    {
                        // The dialog's name and its three checkbox states are recorded before it
                        // is answered.
                        Seen.Add("dialog " + dialog.WsNameVal + " insert:" + dialog.IncludeInsert + " update:" + dialog.IncludeUpdate + " delete:" + dialog.IncludeDelete);
                        // Setting DialogResult on a modal form ends its ShowDialog with that
                        // value.
                        form.DialogResult = dialogAnswer;
                    }
                    else if (prompt != null)
                    {
                        Seen.Add("prompt " + prompt.UserID);
                        // Only the prompt's direct child controls are searched. The
                        // password-masked box gets the password, and a null password leaves it
                        // empty.
                        foreach (Control control in prompt.Controls)
                        {
                            TextBox box = control as TextBox;
                            if (box != null && box.UseSystemPasswordChar)
                                box.Text = password;
                        }
                        // The prompt is always confirmed, whatever answer the dialogs get.
                        form.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // Any other window is treated as a message box and recorded by its title.
                        Seen.Add("message " + form.Text);
                        form.DialogResult = messageAnswer;
                    }
                }
            }

            public void Dispose()
            {
                // The timer stops here, so windows opening after the using block ends are not
                // answered.
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
