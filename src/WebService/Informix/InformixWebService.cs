/*
 * Generates ASP.NET web service source for an Informix command and adds it to the open Visual
 * Studio web project. BuildServiceFiles and ConfigureWebService each take the first web project,
 * wrap the command in an IfxDataAdapter, prompt for a password when the connection string has a
 * user but no password, and choose a CodeDom provider from the App_Code files. They then call
 * WriteServiceCode (a single Shred method) or WriteWebServiceFiles (Select, Insert, Update,
 * Delete). The writers build the class through the Add* methods and write the code, .asmx,
 * .asmx.resx and Web.config files. The writers set the static projectLanguage before calling any
 * Add* method, because those methods read it to choose how string literals are written.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;

using Microsoft.VisualStudio.Data;

using IBM.Data.Informix;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.WebService.Common;
using IBM.Data.Tools.WebService.IfxCommon;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;

using EnvDTE;

namespace IBM.Data.Tools.WebService.Informix
{
	/// <summary>
	/// Relies on the MSWebService base for VsConnInst, which both entry points pass to
	/// MSWebServiceDlg. Every generator method is static, so their only shared state is
	/// projectLanguage.
	/// </summary>
	internal class InformixWebService : MSWebService
	{
		/// <summary>
		/// Static, so one value is shared across all instances. Only WriteServiceCode and
		/// WriteWebServiceFiles assign it, from their language argument, before any Add* call.
		/// AddCommandMethod, AddShredMethod and AddSelectMethod read it: a case-insensitive
		/// "CSharp" gives verbatim @"..." command text, anything else gives a plain quoted literal.
		/// The writers also read it to choose the Web.config template.
		/// </summary>
		private static string projectLanguage;

		/// <summary>
		/// Succeeds only when WebProjectUtil.FindWebProjects returns true with a non-empty list.
		/// Any exception, including an element that is not a Project, is caught and gives false. On
		/// false the outputs are normally null. If reading FullName or Name throws after project is
		/// set, project stays non-null even though false is returned.
		/// </summary>
		public bool TryFindWebProject(out string projectName, out string projectPath, out EnvDTE.Project project)
		{
			bool found = false;

			projectName = null;
			projectPath = null;
			project = null;

			try
			{
				ArrayList projects = null;
				string message = null;

				if (WebProjectUtil.FindWebProjects(out projects, out message))
				{
					if (projects != null)
					{
						if (projects.Count > 0)
						{
							// The loop returns on its first pass, so only the first web project
							// found is ever used.
							foreach (Project candidate in projects)
							{
								project = candidate;
								projectPath = project.FullName;
								projectName = project.Name;
								found = true;
								return found;
							}
						}
					}
				}

				found = false;
			}
			catch
			{
				found = false;
			}

			return found;
		}

		public InformixWebService(VSConnection connection)
			: base(connection)
		{
		}

		/// <summary>
		/// Generates the XML decomposition service. Only objectName and className go through
		/// fixNameToFileFriendlyCodeGen, not schemaName. For schema "S" and fixed object "O",
		/// serviceName and the starting className are both "S_O". If no web project is found, it
		/// shows OpenWebSiteMessage and returns false. Exceptions after that point are absorbed by
		/// the empty outer catch.
		/// </summary>
		public override bool BuildServiceFiles(string schemaName, string objectName, DbCommand command, string documentParameters, string xmlSchemaName)
		{
			bool result = false;

			try
			{
				string serviceName;
				string className;
				Project project;
				string projectName;
				string projectPath;

				FileUtil.fixNameToFileFriendlyCodeGen(ref objectName);

				serviceName = schemaName + "_" + objectName;
				className = serviceName;

				FileUtil.fixNameToFileFriendlyCodeGen(ref className);

				result = this.TryFindWebProject(out projectName, out projectPath, out project);

				if (!result)
				{
					MessageBox.Show(CNLS.loadString("OpenWebSiteMessage"), CNLS.loadString("ErrorMsgWSTitle"));
					return result;
				}

				IfxCommand ifxCommand;
				IfxDataAdapter adapter;
				MSWebServiceDlg dialog;
				CodeDomProvider provider;
				string language;

				// The as cast gives null when the command is not an IfxCommand. The later
				// SelectCommand access then fails inside the outer try.
				ifxCommand = command as IfxCommand;

				adapter = new IfxDataAdapter(ifxCommand);
				// Building the IfxCommandBuilder ties it to the adapter. No reference is kept,
				// because only the static DeriveParameters is used afterwards.
				new IfxCommandBuilder(adapter);

				// The dialog is filled in here, but this method never calls ShowDialog. The values
				// read back below are therefore whatever the dialog holds after these assignments.
				dialog = new MSWebServiceDlg(base.VsConnInst);

				dialog.SelectedProject = projectPath;
				dialog.WsNameVal       = className;
				dialog.SelectStmt      = adapter.SelectCommand.CommandText;
				dialog.IncudeSelect    = true;

				// Asks the server for the select command's parameters. A failure is ignored, and
				// the command keeps whatever parameters it already had.
				try
				{
					IfxCommandBuilder.DeriveParameters(adapter.SelectCommand);
				}
				catch
				{
				}

				className = dialog.WsNameVal;

				IfxConnectionStringBuilder connectionBuilder;

				connectionBuilder = new IfxConnectionStringBuilder(adapter.SelectCommand.Connection.ConnectionString);

				IfxConnection connection;

				connection = new IfxConnection();

				connection.ConnectionString = connectionBuilder.ConnectionString;

				try
				{
					// Prompts only when both the "userid" and "user id" keys are non-empty and the
					// password is missing or empty. If reading any of these keys throws, the catch
					// below shows the IncorrectPwd message instead, and generation continues with
					// the original connection.
					if (connectionBuilder["userid"] != null
						&& connectionBuilder["userid"].ToString().Length != 0
						&& connectionBuilder["user id"] != null
						&& connectionBuilder["user id"].ToString().Length != 0
						&& (connectionBuilder["password"] == null || connectionBuilder["password"].ToString().Equals("")))
					{
						CodegenPromptDlg prompt;

						// The prompt gets a separate IfxConnection with the same connection
						// string. On OK, its DbConn replaces the select command's connection. The
						// generated code therefore embeds the connection string of that prompted
						// connection.
						prompt = new CodegenPromptDlg(connection);

						prompt.UserID = connectionBuilder["user id"].ToString();

						if (DialogResult.OK == prompt.ShowDialog())
						{
							adapter.SelectCommand.Connection = (IfxConnection)prompt.DbConn;
						}
					}
				}
				catch
				{
					MessageBox.Show(CNLS.loadString("IncorrectPwd"), CNLS.loadString("ErrorMsgWSTitle"));
				}

				try
				{
					// When select is included, parameters are derived again only if the statement
					// text changed. When it is excluded, the text is cleared, and the writer
					// checks that text with HasText before it adds a Shred method. Errors here are
					// swallowed.
					if (dialog.IncudeSelect)
					{
						if (adapter.SelectCommand.CommandText != dialog.SelectStmt)
						{
							adapter.SelectCommand.CommandText = dialog.SelectStmt;
							IfxCommandBuilder.DeriveParameters(adapter.SelectCommand);
						}
					}
					else
					{
						adapter.SelectCommand.CommandText = "";
					}
				}
				catch
				{
				}

				provider = null;

				// Returns null if App_Code holds no .cs or .vb file. No provider is then created,
				// and WriteServiceCode returns false at its first check.
				language = this.GetProjectLanguage(project.ProjectItems);

				// The comparison is case-sensitive. A null language compares as unequal, so it
				// selects neither branch.
				if (string.Compare(language, "CSharp") == 0)
				{
					provider = new Microsoft.CSharp.CSharpCodeProvider();
				}
				else if (string.Compare(language, "Visual Basic") == 0)
				{
					provider = new Microsoft.VisualBasic.VBCodeProvider();
				}

				result = WriteServiceCode(serviceName, adapter, provider, project, projectPath, language, className, documentParameters, xmlSchemaName);
			}
			catch
			{
			}

			return result;
		}

		/// <summary>
		/// Generates the CRUD service. Unlike BuildServiceFiles, it also passes schemaName through
		/// fixNameToFileFriendlyCodeGen, and it shows the dialog so the user can edit the name and
		/// each statement. Cancel returns before any file is written. At that point result still
		/// holds the outcome of the project search.
		/// </summary>
		public override bool ConfigureWebService(string schemaName, string objectName, DbCommand command)
		{
			bool result = false;

			try
			{
				IfxCommand ifxCommand;
				IfxDataAdapter adapter;
				IfxCommandBuilder builder;
				MSWebServiceDlg dialog;
				DialogResult dialogResult;
				CodeDomProvider provider;

				FileUtil.fixNameToFileFriendlyCodeGen(ref objectName);
				FileUtil.fixNameToFileFriendlyCodeGen(ref schemaName);

				string serviceName;
				string className;
				Project project;
				string projectName;
				string projectPath;
				string language;

				serviceName = schemaName + "_" + objectName;
				className = serviceName;

				FileUtil.fixNameToFileFriendlyCodeGen(ref className);

				result = this.TryFindWebProject(out projectName, out projectPath, out project);

				if (!result)
				{
					MessageBox.Show(CNLS.loadString("OpenWebSiteMessage"), CNLS.loadString("ErrorMsgWSTitle"));
					return result;
				}

				ifxCommand = command as IfxCommand;

				adapter = new IfxDataAdapter(ifxCommand);

				// This builder is kept, because its Get*Command calls below produce the insert,
				// delete and update statements.
				builder = new IfxCommandBuilder(adapter);

				// With double quotes as prefix and suffix, the builder wraps table and column
				// names in the generated statements in "...".
				builder.QuotePrefix = "\"";
				builder.QuoteSuffix = "\"";

				dialog = new MSWebServiceDlg(base.VsConnInst);

				dialog.SelectedProject = projectPath;
				dialog.WsNameVal       = className;

				dialog.SelectStmt      = adapter.SelectCommand.CommandText;
				dialog.IncudeSelect    = true;

				// Each generated statement sits in its own try. A table the builder cannot handle,
				// for example one without a key, leaves that command null and its Include flag
				// unset, and the other statements are still attempted. Passing true asks the
				// builder to name parameters after columns.
				try
				{
					adapter.DeleteCommand = builder.GetDeleteCommand(true);

					dialog.DeleteStmt      = adapter.DeleteCommand.CommandText;
					dialog.IncludeDelete   = true;
				}
				catch
				{
				}

				try
				{
					adapter.InsertCommand = builder.GetInsertCommand(true);

					dialog.InsertStmt      = adapter.InsertCommand.CommandText;
					dialog.IncludeInsert   = true;
				}
				catch
				{
				}

				try
				{
					adapter.UpdateCommand = builder.GetUpdateCommand(true);

					dialog.UpdateStmt      = adapter.UpdateCommand.CommandText;
					dialog.IncludeUpdate   = true;
				}
				catch
				{
				}

				try
				{
					IfxCommandBuilder.DeriveParameters(adapter.SelectCommand);
				}
				catch
				{
				}

				// The user edits the statements and include flags here. Everything below reads the
				// edited values back from the dialog.
				dialogResult = dialog.ShowDialog();

				if (dialogResult == DialogResult.Cancel)
				{
					return result;
				}

				className = dialog.WsNameVal;

				IfxConnectionStringBuilder connectionBuilder;

				connectionBuilder = new IfxConnectionStringBuilder(adapter.SelectCommand.Connection.ConnectionString);

				IfxConnection connection;

				connection = new IfxConnection();

				connection.ConnectionString = connectionBuilder.ConnectionString;

				try
				{
					if (connectionBuilder["userid"] != null
						&& connectionBuilder["userid"].ToString().Length != 0
						&& connectionBuilder["user id"] != null
						&& connectionBuilder["user id"].ToString().Length != 0
						&& (connectionBuilder["password"] == null || connectionBuilder["password"].ToString().Equals("")))
					{
						CodegenPromptDlg prompt;

						prompt = new CodegenPromptDlg(connection);

						prompt.UserID = connectionBuilder["user id"].ToString();

						if (DialogResult.OK == prompt.ShowDialog())
						{
							adapter.SelectCommand.Connection = (IfxConnection)prompt.DbConn;
							// The builder's commands embed their own connection string, so they
							// take the new connection too.
							if (adapter.InsertCommand != null)
								adapter.InsertCommand.Connection = adapter.SelectCommand.Connection;
							if (adapter.UpdateCommand != null)
								adapter.UpdateCommand.Connection = adapter.SelectCommand.Connection;
							if (adapter.DeleteCommand != null)
								adapter.DeleteCommand.Connection = adapter.SelectCommand.Connection;
						}
					}
				}
				catch
				{
					MessageBox.Show(CNLS.loadString("IncorrectPwd"), CNLS.loadString("ErrorMsgWSTitle"));
				}

				try
				{
					if (dialog.IncudeSelect)
					{
						if (adapter.SelectCommand.CommandText != dialog.SelectStmt)
						{
							adapter.SelectCommand.CommandText = dialog.SelectStmt;
							IfxCommandBuilder.DeriveParameters(adapter.SelectCommand);
						}
					}
					else
					{
						adapter.SelectCommand.CommandText = "";
					}
				}
				catch
				{
				}

				// Each of insert, delete and update is reconciled in its own try so that one
				// failure does not block the others. An edited statement replaces the text and its
				// parameters are derived again. A statement added only in the dialog gets a new
				// IfxCommand.
				try
				{
					if (dialog.IncludeInsert)
					{
						if (adapter.InsertCommand != null)
						{
							if (adapter.InsertCommand.CommandText != dialog.InsertStmt)
							{
								adapter.InsertCommand.CommandText = dialog.InsertStmt;
								IfxCommandBuilder.DeriveParameters(adapter.InsertCommand);
							}
						}
						else
						{
							IfxCommand insertCommand = new IfxCommand(dialog.InsertStmt);
							// The new command shares the select command's connection.
							// AddCommandMethod reads Connection.ConnectionString from it and would
							// fail without one.
							insertCommand.Connection = adapter.SelectCommand.Connection;
							adapter.InsertCommand = insertCommand;
							IfxCommandBuilder.DeriveParameters(adapter.InsertCommand);
						}
					}
					else
					{
						// Clearing the text makes WriteWebServiceFiles skip the Insert method. If
						// no insert command exists, this throws, the empty catch absorbs it, and
						// the command stays null, which is skipped as well.
						adapter.InsertCommand.CommandText = "";
					}
				}
				catch
				{
				}

				try
				{
					if (dialog.IncludeDelete)
					{
						if (adapter.DeleteCommand != null)
						{
							if (adapter.DeleteCommand.CommandText != dialog.DeleteStmt)
							{
								adapter.DeleteCommand.CommandText = dialog.DeleteStmt;
								IfxCommandBuilder.DeriveParameters(adapter.DeleteCommand);
							}
						}
						else
						{
							IfxCommand deleteCommand = new IfxCommand(dialog.DeleteStmt);
							deleteCommand.Connection = adapter.SelectCommand.Connection;
							adapter.DeleteCommand = deleteCommand;
							IfxCommandBuilder.DeriveParameters(adapter.DeleteCommand);
						}
					}
					else
					{
						adapter.DeleteCommand.CommandText = "";
					}
				}
				catch
				{
				}

				try
				{
					if (dialog.IncludeUpdate)
					{
						if (adapter.UpdateCommand != null)
						{
							if (adapter.UpdateCommand.CommandText != dialog.UpdateStmt)
							{
								adapter.UpdateCommand.CommandText = dialog.UpdateStmt;
								IfxCommandBuilder.DeriveParameters(adapter.UpdateCommand);
							}
						}
						else
						{
							IfxCommand updateCommand = new IfxCommand(dialog.UpdateStmt);
							updateCommand.Connection = adapter.SelectCommand.Connection;
							adapter.UpdateCommand = updateCommand;
							IfxCommandBuilder.DeriveParameters(adapter.UpdateCommand);
						}
					}
					else
					{
						adapter.UpdateCommand.CommandText = "";
					}
				}
				catch
				{
				}

				provider = null;

				// The provider is chosen as in BuildServiceFiles. The dialog's IncludeAjax flag is
				// passed on so the writer can decide on ScriptService and its using line.
				language = this.GetProjectLanguage(project.ProjectItems);

				if (string.Compare(language, "CSharp") == 0)
				{
					provider = new Microsoft.CSharp.CSharpCodeProvider();
				}
				else if (string.Compare(language, "Visual Basic") == 0)
				{
					provider = new Microsoft.VisualBasic.VBCodeProvider();
				}

				result = WriteWebServiceFiles(serviceName, adapter, provider, project, projectPath, language, className, dialog.IncludeAjax);
			}
			catch
			{
			}

			return result;
		}

		/// <summary>
		/// Looks only at top-level items named exactly "App_Code", case-sensitively. Inside that
		/// folder, the first item whose name contains ".cs" or ".vb" decides the language, so item
		/// order matters. A ".vb" match returns at once. A ".cs" match only leaves the inner loop.
		/// IndexOf also matches names that merely contain those letters, such as "x.csproj".
		/// Returns null when nothing matches.
		/// </summary>
		private string GetProjectLanguage(ProjectItems items)
		{
			string language = null;

			foreach (ProjectItem projectItem in items)
			{
				if (projectItem.Name == "App_Code")
				{
					foreach (ProjectItem codeItem in projectItem.ProjectItems)
					{
						if (codeItem.Name.IndexOf(".cs") != -1)
						{
							language = "CSharp";
							break;
						}

						if (codeItem.Name.IndexOf(".vb") != -1)
						{
							return "Visual Basic";
						}
					}
				}
			}

			return language;
		}

		/// <summary>
		/// Writes the Shred service into the project. projectLanguage is set first, before
		/// AddShredMethod reads it. Returns false for a null adapter or provider, for a path with
		/// no folder part, or when the user declines to overwrite. Any exception also gives false.
		/// On success the code, .asmx, .asmx.resx and Web.config files are written and added to the
		/// project, and the code file is opened.
		/// </summary>
		public static bool WriteServiceCode(string serviceName, IfxDataAdapter adapter, CodeDomProvider provider, Project project, string projectPath,
				string language, string className, string documentParameters, string xmlSchemaName)
		{
			bool result = false;

			projectLanguage = language;

			try
			{
				if (adapter == null || provider == null)
				{
					return result;
				}

				// The namespace name is fixed. AddShredMethod gives the class the same name, and
				// the .asmx template below receives it for both the namespace and the class.
				System.CodeDom.CodeNamespace codeNamespace = new System.CodeDom.CodeNamespace("XML_DECOMPOSEDOCUMENT");
				string asmxPath = null;
				bool hasWebService = false;

				// Only the first .asmx item counts. Its presence turns on WebMethod attributes and
				// the web using lines, and its path is the fallback when projectPath has no
				// backslash.
				foreach (ProjectItem item in project.ProjectItems)
				{
					if (item.Name.IndexOf(".asmx") != -1)
					{
						hasWebService = true;
						asmxPath = item.get_FileNames(0);
						break;
					}
				}

				// The compiler returned here is not kept; only the generator created next is used.
				provider.CreateCompiler();

				ICodeGenerator generator;
				CodeGeneratorOptions options;

				generator = provider.CreateGenerator();

				options = new CodeGeneratorOptions();

				// Generated code gets blank lines between members, a three-space indent and braces
				// on their own lines ("C" style).
				options.BlankLinesBetweenMembers = true;
				options.IndentString = "   ";
				options.BracingStyle = "C";

				CodeTypeDeclaration typeDeclaration;

				typeDeclaration = new CodeTypeDeclaration(className);

				typeDeclaration.IsClass = true;

				// Without select text no Shred method is added. The empty class is still written
				// out.
				if (adapter.SelectCommand != null && StringHelper.HasText(adapter.SelectCommand.CommandText))
				{
					AddShredMethod(adapter, serviceName, hasWebService, ref typeDeclaration, documentParameters, xmlSchemaName);
				}

				// This runs after the class was created with className, so the fallback to
				// serviceName affects only the file names and the .asmx arguments.
				if (!StringHelper.HasText(className))
				{
					className = serviceName;
				}

				if (typeDeclaration != null)
				{
					codeNamespace.Types.Add(typeDeclaration);
				}

				if (codeNamespace.Types.Count == 0)
				{
					return result;
				}

				string codePath = null;
				string asmxFilePath = null;
				string configPath = null;
				int index;

				// The folder is everything before the last backslash. For "C:\Sites\Shop\" that is
				// "C:\Sites\Shop", giving "C:\Sites\Shop\App_code\S_O.cs",
				// "C:\Sites\Shop\S_O.asmx" and "C:\Sites\Shop\Web.config". A path without a
				// trailing backslash, such as "C:\Sites\Shop", yields "C:\Sites" instead.
				index = projectPath.LastIndexOf("\\");

				if (index == -1)
				{
					// This fallback is used only when projectPath has no backslash. If no .asmx
					// item was found, asmxPath is null, the call throws, and the method returns
					// false.
					index = asmxPath.LastIndexOf("\\");

					if (index != -1)
					{
						projectPath = asmxPath;
					}
				}

				if (index == -1)
				{
					return result;
				}

				codePath = projectPath.Substring(0, index);

				if (string.Compare(language, "CSharp", true) == 0)
				{
					codePath = codePath + "\\App_code\\" + className + ".cs";
				}
				else if (string.Compare(language, "Visual Basic", true) == 0)
				{
					codePath = codePath + "\\App_code\\" + className + ".vb";
				}

				asmxFilePath = projectPath.Substring(0, index) + "\\" + className + ".asmx";
				configPath = projectPath.Substring(0, index) + "\\Web.config";

				bool write = true;

				// Only the code file triggers the overwrite question. The .asmx, .asmx.resx and
				// Web.config files are replaced without asking.
				if (File.Exists(codePath))
				{
					DialogResult answer = MessageBox.Show(CNLS.loadString("OverwriteMsg"), CNLS.loadString("GenerateWebMethods"), MessageBoxButtons.YesNo);

					if (answer == DialogResult.No)
					{
						write = false;
					}
				}

				if (!write)
				{
					return result;
				}

				StreamWriter writer = File.CreateText(codePath);

				// For C#, the using lines are written as raw snippets before the namespace so that
				// they land at the top of the file. For Visual Basic, they go into the namespace's
				// Imports collection and the VB generator writes them as Imports statements.
				// System.Web.Script.Services is included whenever a web service exists, matching
				// the ScriptService attribute that AddShredMethod adds.
				if (string.Compare(language, "CSharp", true) == 0)
				{
					CodeSnippetCompileUnit codeSnippetCompileUnit;
					CodeGeneratorOptions snippetOptions;

					codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System;");
					snippetOptions = new CodeGeneratorOptions();
					generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

					codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Data;");
					generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

					if (hasWebService)
					{
						codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Web.Services;");
						generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

						codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Web.Services.Protocols;");
						generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

						codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Web;");
						generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

						codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Web.Script.Services;");
						generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);
					}

					codeSnippetCompileUnit = new CodeSnippetCompileUnit("using IBM.Data.Informix;");
					generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

					codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Data.Common;");
					generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);
				}
				else
				{
					codeNamespace.Imports.Add(new CodeNamespaceImport("System"));
					codeNamespace.Imports.Add(new CodeNamespaceImport("System.Data"));

					if (hasWebService)
					{
						codeNamespace.Imports.Add(new CodeNamespaceImport("System.Web.Services"));
						codeNamespace.Imports.Add(new CodeNamespaceImport("System.Web.Services.Protocols"));
						codeNamespace.Imports.Add(new CodeNamespaceImport("System.Web"));
						codeNamespace.Imports.Add(new CodeNamespaceImport("System.Web.Script.Services"));
					}

					codeNamespace.Imports.Add(new CodeNamespaceImport("IBM.Data.Informix"));
					codeNamespace.Imports.Add(new CodeNamespaceImport("System.Data.Common"));
				}

				generator.GenerateCodeFromNamespace(codeNamespace, writer, options);
				writer.Close();
				// The project item is added only after the writer is closed, so the file on disk
				// is complete.
				project.ProjectItems.AddFromFile(codePath);

				if (StringHelper.HasText(asmxFilePath))
				{
					writer = File.CreateText(asmxFilePath);

					if (string.Compare(language, "CSharp", true) == 0)
					{
						// The last two format arguments fill the .asmx template with the namespace
						// and class name. Both are XML_DECOMPOSEDOCUMENT here, which matches the
						// class name set by AddShredMethod.
						writer.Write(string.Format(WebServiceUtil.asmx, "c#", className, "cs", "XML_DECOMPOSEDOCUMENT", "XML_DECOMPOSEDOCUMENT"));
					}
					else
					{
						writer.Write(string.Format(WebServiceUtil.asmxVb, "vb", className, "XML_DECOMPOSEDOCUMENT", "XML_DECOMPOSEDOCUMENT"));
					}

					writer.Flush();
					writer.Close();

					// A companion .resx is written next to the .asmx, named by appending ".resx"
					// to the full .asmx path, for example "S_O.asmx.resx".
					writer = File.CreateText(asmxFilePath + ".resx");

					writer.Write(WebServiceUtil.asmxResx);
					writer.Flush();
					writer.Close();
				}

				project.ProjectItems.AddFromFile(asmxFilePath);

				// An existing Web.config is deleted and replaced: webConfig1 when projectLanguage
				// is "CSharp" (case-insensitive), webConfig otherwise. A missing Web.config is
				// always created from webConfig, whatever the language.
				if (File.Exists(configPath))
				{
					File.Delete(configPath);

					writer = File.CreateText(configPath);

					if (string.Compare("CSharp", projectLanguage, true) == 0)
					{
						writer.Write(string.Format(WebServiceUtil.webConfig1));
					}
					else
					{
						writer.Write(string.Format(WebServiceUtil.webConfig));
					}

					writer.Flush();
					writer.Close();
				}
				else
				{
					writer = File.CreateText(configPath);
					writer.Write(string.Format(WebServiceUtil.webConfig));
					writer.Flush();
					writer.Close();
				}

				project.ProjectItems.AddFromFile(configPath);
				// Opens the generated code file in the IDE. result becomes true only after every
				// file has been written and added.
				VSServiceProvider.DteInst.ItemOperations.OpenFile(codePath, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
				result = true;
			}
			catch
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// The CRUD counterpart of WriteServiceCode, with the same checks, paths, overwrite prompt
		/// and config handling. Here the namespace is serviceName and the class keeps className.
		/// Select, Insert, Update and Delete methods are added in that order, each only when its
		/// command exists and has text. includeAjax controls the System.Web.Script.Services using
		/// line.
		/// </summary>
		public static bool WriteWebServiceFiles(string serviceName, IfxDataAdapter adapter, CodeDomProvider provider, Project project, string projectPath, string language, string className, bool includeAjax)
		{
			bool result = false;

			projectLanguage = language;

			try
			{
				if (adapter == null || provider == null)
				{
					return result;
				}

				System.CodeDom.CodeNamespace codeNamespace = new System.CodeDom.CodeNamespace(serviceName);
				string asmxPath = null;
				bool hasWebService = false;

				foreach (ProjectItem projectItem in project.ProjectItems)
				{
					if (projectItem.Name.IndexOf(".asmx") != -1)
					{
						hasWebService = true;
						asmxPath = projectItem.get_FileNames(0);
						break;
					}
				}

				provider.CreateCompiler();

				ICodeGenerator generator;
				CodeGeneratorOptions options;

				generator = provider.CreateGenerator();

				options = new CodeGeneratorOptions();

				options.BlankLinesBetweenMembers = true;
				options.IndentString = "   ";
				options.BracingStyle = "C";

				CodeTypeDeclaration typeDeclaration;

				typeDeclaration = new CodeTypeDeclaration(className);

				typeDeclaration.IsClass = true;

				if (adapter.SelectCommand != null && StringHelper.HasText(adapter.SelectCommand.CommandText))
				{
					AddSelectMethod(adapter, serviceName, hasWebService, ref typeDeclaration, includeAjax);
				}

				if (adapter.InsertCommand != null && StringHelper.HasText(adapter.InsertCommand.CommandText))
				{
					// TryAddCommandMethod returns true even when nothing was added, so its result
					// is not checked here.
					TryAddCommandMethod(adapter, serviceName, DACommandTypes.INSERT, hasWebService, language, ref typeDeclaration);
				}

				if (adapter.UpdateCommand != null && StringHelper.HasText(adapter.UpdateCommand.CommandText))
				{
					TryAddCommandMethod(adapter, serviceName, DACommandTypes.UPDATE, hasWebService, language, ref typeDeclaration);
				}

				if (adapter.DeleteCommand != null && StringHelper.HasText(adapter.DeleteCommand.CommandText))
				{
					TryAddCommandMethod(adapter, serviceName, DACommandTypes.DELETE, hasWebService, language, ref typeDeclaration);
				}

				if (!StringHelper.HasText(className))
				{
					className = serviceName;
				}

				if (typeDeclaration != null)
				{
					codeNamespace.Types.Add(typeDeclaration);
				}

				if (codeNamespace.Types.Count == 0)
				{
					return result;
				}

				string codePath = null;
				string asmxFilePath = null;
				string configPath = null;
				int index;

				index = projectPath.LastIndexOf("\\");

				if (index == -1)
				{
					index = asmxPath.LastIndexOf("\\");

					if (index != -1)
					{
						projectPath = asmxPath;
					}
				}

				if (index == -1)
				{
					return result;
				}

				codePath = projectPath.Substring(0, index);

				if (string.Compare(language, "CSharp", true) == 0)
				{
					codePath = codePath + "\\App_code\\" + className + ".cs";
				}
				else if (string.Compare(language, "Visual Basic", true) == 0)
				{
					codePath = codePath + "\\App_code\\" + className + ".vb";
				}

				asmxFilePath = projectPath.Substring(0, index) + "\\" + className + ".asmx";
				configPath = projectPath.Substring(0, index) + "\\Web.config";

				bool write = true;

				if (File.Exists(codePath))
				{
					DialogResult answer = MessageBox.Show(CNLS.loadString("OverwriteMsg"), CNLS.loadString("GenerateWebMethods"), MessageBoxButtons.YesNo);

					if (answer == DialogResult.No)
					{
						write = false;
					}
				}

				if (!write)
				{
					return result;
				}

				StreamWriter writer = File.CreateText(codePath);

				if (string.Compare(language, "CSharp", true) == 0)
				{
					CodeSnippetCompileUnit codeSnippetCompileUnit;
					CodeGeneratorOptions snippetOptions;

					codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System;");
					snippetOptions = new CodeGeneratorOptions();
					generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

					codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Data;");
					generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

					if (hasWebService)
					{
						codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Web.Services;");
						generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

						codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Web.Services.Protocols;");
						generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

						codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Web;");
						generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

						// ScriptService is added by AddSelectMethod only when includeAjax is set,
						// so its using line follows the same flag. Both also require an existing
						// .asmx item.
						if (includeAjax)
						{
							codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Web.Script.Services;");
							generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);
						}
					}

					codeSnippetCompileUnit = new CodeSnippetCompileUnit("using IBM.Data.Informix;");
					generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);

					codeSnippetCompileUnit = new CodeSnippetCompileUnit("using System.Data.Common;");
					generator.GenerateCodeFromCompileUnit(codeSnippetCompileUnit, writer, snippetOptions);
				}
				else
				{
					codeNamespace.Imports.Add(new CodeNamespaceImport("System"));
					codeNamespace.Imports.Add(new CodeNamespaceImport("System.Data"));

					if (hasWebService)
					{
						codeNamespace.Imports.Add(new CodeNamespaceImport("System.Web.Services"));
						codeNamespace.Imports.Add(new CodeNamespaceImport("System.Web.Services.Protocols"));
						codeNamespace.Imports.Add(new CodeNamespaceImport("System.Web"));

						if (includeAjax)
						{
							codeNamespace.Imports.Add(new CodeNamespaceImport("System.Web.Script.Services"));
						}
					}

					codeNamespace.Imports.Add(new CodeNamespaceImport("IBM.Data.Informix"));
					codeNamespace.Imports.Add(new CodeNamespaceImport("System.Data.Common"));
				}

				generator.GenerateCodeFromNamespace(codeNamespace, writer, options);
				writer.Close();
				project.ProjectItems.AddFromFile(codePath);

				if (StringHelper.HasText(asmxFilePath))
				{
					writer = File.CreateText(asmxFilePath);

					if (string.Compare(language, "CSharp", true) == 0)
					{
						// Unlike WriteServiceCode, the template gets the real namespace
						// (serviceName) and class name (className).
						writer.Write(string.Format(WebServiceUtil.asmx, "c#", className, "cs", serviceName, className));
					}
					else
					{
						writer.Write(string.Format(WebServiceUtil.asmxVb, "vb", className, serviceName, className));
					}

					writer.Flush();
					writer.Close();

					writer = File.CreateText(asmxFilePath + ".resx");

					writer.Write(WebServiceUtil.asmxResx);
					writer.Flush();
					writer.Close();
				}

				project.ProjectItems.AddFromFile(asmxFilePath);

				if (File.Exists(configPath))
				{
					File.Delete(configPath);
					writer = File.CreateText(configPath);

					if (string.Compare("CSharp", projectLanguage, true) == 0)
					{
						writer.Write(string.Format(WebServiceUtil.webConfig1));
					}
					else
					{
						writer.Write(string.Format(WebServiceUtil.webConfig));
					}

					writer.Flush();
					writer.Close();
				}
				else
				{
					writer = File.CreateText(configPath);
					writer.Write(string.Format(WebServiceUtil.webConfig));
					writer.Flush();
					writer.Close();
				}

				project.ProjectItems.AddFromFile(configPath);
				VSServiceProvider.DteInst.ItemOperations.OpenFile(codePath, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
				result = true;
			}
			catch
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Builds the service address from the string value of project property 17. A value "B"
		/// with service "S_O" gives "B/S_O.asmx", which is launched with the fixed browser path
		/// through the task manager and not awaited. Returns true even when no task is created. Any
		/// exception gives false.
		/// </summary>
		public static bool OpenWebServiceInBrowser(Project project, string serviceName)
		{
			bool result = false;

			try
			{
				string url;
				TaskServerDataAccess dataAccess;
				string address;
				TaskExecuteCommand task;

				url = project.Properties.Item(17).Value.ToString();

				dataAccess = new TaskServerDataAccess();

				address = url + "/" + serviceName + ".asmx";

				task = dataAccess.createTaskExecuteCommand("C:\\Program Files\\Internet Explorer\\iexplore", address, VSServiceProvider.TaskManagerInst);

				if (task != null)
				{
					task.RunAsync();
				}

				result = true;
			}
			catch
			{
			}

			return result;
		}

		/// <summary>
		/// Runs aspnet_compiler on the site and waits for it. The tool path comes from
		/// VS80COMNTOOLS: "X:\A\B\C\D\" splits into 6 parts, which passes the more-than-5 check,
		/// and gives "X:\A\B\VC\aspnet_compiler". If the variable is unset, Split on null throws
		/// and false is returned. The compiler's output and exit status are not examined.
		/// </summary>
		public static bool RunAspnetCompiler(Project project)
		{
			bool result = false;

			try
			{
				string[] toolsPathParts = Environment.GetEnvironmentVariable("VS80COMNTOOLS").Split('\\');

				if (toolsPathParts.Length > 5)
				{
					TaskServerDataAccess dataAccess;

					string compiler = toolsPathParts[0] + @"\" + toolsPathParts[1] + @"\" + toolsPathParts[2] + @"\VC\aspnet_compiler";
					string url = project.Properties.Item(17).Value.ToString();
					int index = url.LastIndexOf("/");
					// The virtual path runs from the last "/" of property 17 to its end, so
					// ".../Shop" gives "/Shop". For physical path "C:\Sites\Shop\" the arguments
					// become " -v /Shop -p "C:\Sites\Shop"".
					string virtualPath = url.Substring(index, url.Length - index);
					string physicalPath = project.Properties.Item(14).Value.ToString();
					string arguments = " -v " + virtualPath + " -p \"" + physicalPath.TrimEnd('\\') + "\"";

					dataAccess = new TaskServerDataAccess();

					TaskExecuteCommand task = dataAccess.createTaskExecuteCommand(compiler, arguments, VSServiceProvider.TaskManagerInst);

					string output = null;

					if (task != null)
					{
						task.RunSync(out output);
					}

					result = true;
				}
			}
			catch
			{
			}

			return result;
		}

		/// <summary>
		/// Adds a public Int32 method named Insert, Update or Delete. The generated body creates a
		/// connection, an adapter and a command, sets the connection string, command type, text and
		/// parameters, opens the connection, and returns ExecuteNonQuery's row count. It returns
		/// false for UNKNOWNDACOMMAND, for a command with empty text, or when any step throws, for
		/// example a null command or connection.
		/// </summary>
		public static bool AddCommandMethod(IfxDataAdapter adapter, string serviceName, DACommandTypes commandType, bool isWebService, string language, ref CodeTypeDeclaration typeDeclaration)
		{
			bool result = false;

			if (commandType == DACommandTypes.UNKNOWNDACOMMAND)
			{
				return result;
			}

			try
			{
				string commandText;
				IfxCommand command;
				string commandVariable;
				string commandProperty;
				string methodName;
				string connectionString;
				bool hasCommand = false;

				command = null;
				commandVariable = null;
				commandProperty = null;
				methodName = null;
				connectionString = null;

				// Each case picks the method name, the variable name in the generated code and the
				// adapter property it is assigned to. Any other enum value leaves hasCommand
				// false.
				switch (commandType)
				{
					case DACommandTypes.INSERT:
						if (StringHelper.HasText(adapter.InsertCommand.CommandText))
						{
							hasCommand = true;
							methodName = "Insert";
							command = adapter.InsertCommand;
							commandVariable = "ifxInsertCommand1";
							commandProperty = "InsertCommand";
							connectionString = adapter.InsertCommand.Connection.ConnectionString;
						}
						break;

					case DACommandTypes.UPDATE:
						if (StringHelper.HasText(adapter.UpdateCommand.CommandText))
						{
							hasCommand = true;
							methodName = "Update";
							command = adapter.UpdateCommand;
							commandVariable = "ifxUpdateCommand1";
							commandProperty = "UpdateCommand";
							connectionString = adapter.UpdateCommand.Connection.ConnectionString;
						}
						break;

					case DACommandTypes.DELETE:
						if (StringHelper.HasText(adapter.DeleteCommand.CommandText))
						{
							hasCommand = true;
							methodName = "Delete";
							command = adapter.DeleteCommand;
							commandVariable = "ifxDeleteCommand1";
							commandProperty = "DeleteCommand";
							connectionString = adapter.DeleteCommand.Connection.ConnectionString;
						}
						break;
				}

				if (!hasCommand)
				{
					return result;
				}

				CodeMemberMethod method = new CodeMemberMethod();

				if (isWebService)
				{
					CodeAttributeDeclaration webMethodAttribute = new CodeAttributeDeclaration("WebMethod");
					method.CustomAttributes.Add(webMethodAttribute);
				}

				method.Name = methodName;
				method.ReturnType = new CodeTypeReference("System.Int32");
				method.Attributes = MemberAttributes.Public;
				method.Statements.Add(new CodeVariableDeclarationStatement(typeof(IfxConnection), "ifxConnection1", new CodeObjectCreateExpression(typeof(IfxConnection))));
				method.Statements.Add(new CodeVariableDeclarationStatement(typeof(IfxDataAdapter), "ifxDataAdapter1", new CodeObjectCreateExpression(typeof(IfxDataAdapter))));
				method.Statements.Add(new CodeVariableDeclarationStatement(typeof(IfxCommand), commandVariable, new CodeObjectCreateExpression(typeof(IfxCommand))));
				// The design-time connection string is written into the generated source as a
				// literal, exactly as it stands, including whatever credentials it holds.
				method.Statements.Add(new CodeSnippetExpression("ifxConnection1.ConnectionString = \"" + connectionString + "\""));
				method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1." + commandProperty + " = " + commandVariable));
				method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1." + commandProperty + ".CommandType = CommandType." + command.CommandType));

				commandText = command.CommandText;
				StringHelper.SweepCommandText(ref commandText);

				// A C# verbatim literal keeps backslashes and line breaks in the SQL as they are.
				// Visual Basic gets a plain quoted literal.
				if (string.Compare(projectLanguage, "CSharp", true) == 0)
				{
					method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1." + commandProperty + ".CommandText = @\"" + commandText + "\""));
				}
				else
				{
					method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1." + commandProperty + ".CommandText = \"" + commandText + "\""));
				}

				foreach (IfxParameter parameter in command.Parameters)
				{
					string parameterName = parameter.ParameterName;
					string valueName;
					string quote;
					string prefix;
					CodeParameterDeclarationExpression declaration;

					// Only the name used for the method argument is passed through
					// fixNameToFileFriendlyCodeGen. Parameters.Add below still uses the original
					// ParameterName.
					FileUtil.fixNameToFileFriendlyCodeGen(ref parameterName);

					// For a fixed name "xName", C# gets the argument "xName_param" and Visual
					// Basic gets "Name_param", because the first character is dropped.
					if (string.Compare(projectLanguage, "CSharp", true) == 0)
					{
						valueName = parameterName + "_param";
					}
					else
					{
						valueName = parameterName.Substring(1) + "_param";
					}

					declaration = new CodeParameterDeclarationExpression(TypeMapping.Mapping[parameter.IfxType], valueName);
					method.Parameters.Add(declaration);

					// Names that already start with a double quote get no extra quotes. For C#, an
					// @ makes the literal verbatim. For name Price, C# emits
					// Parameters.Add(@"Price", IfxType.Integer).Value = Price_param. This check
					// uses the language argument, not projectLanguage.
					if (parameter.ParameterName.StartsWith("\""))
						quote = "";
					else
						quote = "\"";

					prefix = quote;

					if (string.Compare(language, "CSharp", true) == 0)
					{
						prefix = "@" + quote;
					}

					method.Statements.Add(new CodeSnippetExpression(string.Format("ifxDataAdapter1." + commandProperty + ".Parameters.Add(" + prefix + "{0}" + quote + ", IfxType.{1}).Value = {2}", parameter.ParameterName, parameter.IfxType, valueName)));
				}

				method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1." + commandProperty + ".Connection = ifxConnection1"));
				// The generated code opens the connection before its try block, so a failed Open
				// leaves the method without reaching the finally.
				method.Statements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("ifxConnection1"), "Open", new CodeExpression[0]));

				CodeTryCatchFinallyStatement codeTryCatchFinallyStatement = new CodeTryCatchFinallyStatement();

				// result is declared outside the generated try so that the return statement after
				// the try/finally can see it. The catch rethrows IfxException, so the finally only
				// guarantees Close.
				method.Statements.Add(new CodeVariableDeclarationStatement(typeof(int), "result"));
				codeTryCatchFinallyStatement.TryStatements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("result"), new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(commandVariable), "ExecuteNonQuery", new CodeExpression[0])));

				CodeCatchClause codeCatchClause = new CodeCatchClause("ex", new CodeTypeReference("IfxException"));
				codeCatchClause.Statements.Add(new CodeThrowExceptionStatement(new CodeVariableReferenceExpression("ex")));
				codeTryCatchFinallyStatement.CatchClauses.Add(codeCatchClause);
				codeTryCatchFinallyStatement.FinallyStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("ifxConnection1"), "Close", new CodeExpression[0]));
				method.Statements.Add(codeTryCatchFinallyStatement);
				method.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("result")));
				typeDeclaration.Members.Add(method);

				result = true;
			}
			catch
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Calls AddCommandMethod and ignores its return value. Because AddCommandMethod catches
		/// its own exceptions, this returns true for every command type except UNKNOWNDACOMMAND.
		/// </summary>
		public static bool TryAddCommandMethod(IfxDataAdapter adapter, string serviceName, DACommandTypes commandType, bool isWebService, string language, ref CodeTypeDeclaration typeDeclaration)
		{
			bool result = false;

			if (commandType != DACommandTypes.UNKNOWNDACOMMAND)
			{
				try
				{
					AddCommandMethod(adapter, serviceName, commandType, isWebService, language, ref typeDeclaration);
					result = true;
				}
				catch
				{
					result = false;
				}
			}

			return result;
		}

		/// <summary>
		/// Adds a DataSet-returning Shred method and sets the WebService, WebServiceBinding and
		/// ScriptService class attributes, whatever isWebService says. The class is renamed to
		/// XML_DECOMPOSEDOCUMENT, replacing className. documentParameters must contain a "^"
		/// whenever the command has parameters. Otherwise, or if any step throws, the method
		/// returns false.
		/// </summary>
		public static bool AddShredMethod(IfxDataAdapter adapter, string serviceName, bool isWebService, ref CodeTypeDeclaration typeDeclaration, string documentParameters, string xmlSchemaName)
		{
			bool result = false;

			try
			{
				CodeMemberMethod method;
				string commandText;

				typeDeclaration.Name = "XML_DECOMPOSEDOCUMENT";

				// For a stored procedure, the parameter named "RETURN" is removed before the
				// method signature is built. Unlike AddSelectMethod, there is no fallback here: if
				// the lookup throws, the whole method fails.
				if (adapter.SelectCommand.CommandType == CommandType.StoredProcedure)
				{
					IfxParameter returnParameter = adapter.SelectCommand.Parameters["RETURN"];
					adapter.SelectCommand.Parameters.Remove(returnParameter);
				}

				method = new CodeMemberMethod();

				if (isWebService)
				{
					CodeAttributeDeclaration webMethodAttribute = new CodeAttributeDeclaration("WebMethod");
					method.CustomAttributes.Add(webMethodAttribute);
				}

				method.Name = "Shred";
				method.ReturnType = new CodeTypeReference("DataSet");
				method.Attributes = MemberAttributes.Public;

				method.Statements.Add
				(new CodeVariableDeclarationStatement(typeof(IfxConnection), "ifxConnection1", new CodeObjectCreateExpression(typeof(IfxConnection))));
				method.Statements.Add
				(new CodeVariableDeclarationStatement(typeof(IfxDataAdapter), "ifxDataAdapter1", new CodeObjectCreateExpression(typeof(IfxDataAdapter))));
				method.Statements.Add
				(new CodeVariableDeclarationStatement(typeof(IfxCommand), "ifxSelectCommand1", new CodeObjectCreateExpression(typeof(IfxCommand))));

				method.Statements.Add(new CodeSnippetExpression("ifxConnection1.ConnectionString = \"" + adapter.SelectCommand.Connection.ConnectionString + "\""));
				method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1.SelectCommand = ifxSelectCommand1"));
				method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1.SelectCommand.CommandType = CommandType." + adapter.SelectCommand.CommandType));

				commandText = adapter.SelectCommand.CommandText;
				StringHelper.SweepCommandText(ref commandText);

				if (string.Compare(projectLanguage, "CSharp", true) == 0)
				{
					method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1.SelectCommand.CommandText = @\"" + commandText + "\""));
				}
				else
				{
					method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1.SelectCommand.CommandText = \"" + commandText + "\""));
				}

				foreach (IfxParameter parameter in adapter.SelectCommand.Parameters)
				{
					// Every parameter, including the fixed ones handled below, becomes a method
					// argument named after it with "@" removed plus "_param". InputOutput becomes
					// ref, and Output or ReturnValue becomes out.
					CodeParameterDeclarationExpression declaration = new CodeParameterDeclarationExpression(TypeMapping.Mapping[parameter.IfxType], parameter.ParameterName.Replace("@", "") + "_param");

					if (parameter.Direction == ParameterDirection.InputOutput)
					{
						declaration.Direction = FieldDirection.Ref;
					}
					else if (parameter.Direction == ParameterDirection.Output || parameter.Direction == ParameterDirection.ReturnValue)
					{
						declaration.Direction = FieldDirection.Out;
					}

					method.Parameters.Add(declaration);
				}

				foreach (IfxParameter parameter in adapter.SelectCommand.Parameters)
				{
					// The text is split at the first "^": "SALES^DOC42" gives schemaValue "SALES"
					// and documentValue "DOC42". Every "^" is removed from the second part, so
					// "A^B^C" gives "A" and "BC". The split is recomputed for each parameter.
					string schemaValue = documentParameters.Substring(0, documentParameters.IndexOf("^"));
					string documentValue = documentParameters.Substring(documentParameters.IndexOf("^"), documentParameters.Length - documentParameters.IndexOf("^"));
					string valueFormat = "ifxDataAdapter1.SelectCommand.Parameters.Add(\"{0}\", IfxType.{1}).Value =";
					string valueName = parameter.ParameterName.Replace("@", "") + "_param";

					documentValue = documentValue.Replace("^", "");

					// Text commands assign every parameter from its argument. For stored
					// procedures, non-input parameters are added without a value, and the named
					// inputs get fixed values: RSCHEMA, XMLSCHEMANAME and DOCUMENTID get the
					// literals computed above. For those parameters the matching _param argument
					// stays unused.
					if (adapter.SelectCommand.CommandType != CommandType.StoredProcedure)
					{
						method.Statements.Add(new CodeSnippetExpression(string.Format("ifxDataAdapter1.SelectCommand.Parameters.Add(\"{0}\", IfxType.{1}).Value = {2}", parameter.ParameterName, parameter.IfxType, valueName)));
					}
					else if (parameter.ParameterName != "RETURN")
					{
						if (parameter.Direction != ParameterDirection.Input)
						{
							method.Statements.Add(new CodeSnippetExpression(string.Format("ifxDataAdapter1.SelectCommand.Parameters.Add(\"{0}\", IfxType.{1})", parameter.ParameterName, parameter.IfxType)));
						}
						else if (parameter.ParameterName == "RSCHEMA")
						{
							method.Statements.Add(new CodeSnippetExpression(string.Format(valueFormat + "\"" + schemaValue + "\"", parameter.ParameterName, parameter.IfxType, valueName)));
						}
						else if (parameter.ParameterName == "XMLSCHEMANAME")
						{
							method.Statements.Add(new CodeSnippetExpression(string.Format(valueFormat + "\"" + xmlSchemaName + "\"", parameter.ParameterName, parameter.IfxType, valueName)));
						}
						else if (parameter.ParameterName == "DOCUMENTID")
						{
							method.Statements.Add(new CodeSnippetExpression(string.Format(valueFormat + "\"" + documentValue + "\"", parameter.ParameterName, parameter.IfxType, valueName)));
						}
						else if (parameter.ParameterName == "VALIDATION")
						{
							// Adding the integer 1 to the format string yields "...).Value =1", so
							// VALIDATION is always sent as 1.
							method.Statements.Add(new CodeSnippetExpression(string.Format(valueFormat + 1, parameter.ParameterName, parameter.IfxType, valueName)));
						}
						else if (parameter.ParameterName == "ACTIONFILE" || parameter.ParameterName == "DOCSTORE" || parameter.ParameterName == "CONTINUE")
						{
							method.Statements.Add(new CodeSnippetExpression(string.Format("ifxDataAdapter1.SelectCommand.Parameters.Add(\"{0}\", IfxType.{1}).Value =DBNull.Value", parameter.ParameterName, parameter.IfxType, valueName)));
						}
						else
						{
							method.Statements.Add(new CodeSnippetExpression(string.Format("ifxDataAdapter1.SelectCommand.Parameters.Add(\"{0}\", IfxType.{1}).Value = {2}", parameter.ParameterName, parameter.IfxType, valueName)));
						}
					}
				}

				method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1.SelectCommand.Connection = ifxConnection1"));
				method.Statements.Add(new CodeVariableDeclarationStatement(typeof(System.Data.DataSet), "ds", new CodeObjectCreateExpression(typeof(DataSet))));

				CodeTryCatchFinallyStatement codeTryCatchFinallyStatement = new CodeTryCatchFinallyStatement();

				// Fill runs inside the generated try, and the finally closes ifxConnection1
				// afterwards whether or not Fill succeeded.
				codeTryCatchFinallyStatement.TryStatements.Add(new CodeSnippetExpression("ifxDataAdapter1.Fill(ds)"));

				if (adapter.SelectCommand.CommandType == CommandType.StoredProcedure)
				{
					// After Fill, each output, in/out or return parameter is copied back into its
					// ref/out argument. The cast type comes from mapping the upper-cased IfxType
					// name, for example "INTEGER", through VSDataObjectConceptMapper. The lookup
					// key has "@" removed, while Parameters.Add used the full name.
					foreach (IfxParameter parameter in adapter.SelectCommand.Parameters)
					{
						if (parameter.ParameterName != "RETURN"
							&& (parameter.Direction == ParameterDirection.InputOutput
								|| parameter.Direction == ParameterDirection.Output
								|| parameter.Direction == ParameterDirection.ReturnValue))
						{
							string valueName = parameter.ParameterName.Replace("@", "") + "_param";
							VSDataObjectConceptMapper mapper = new VSDataObjectConceptMapper();
							object[] values = new object[1];
							string frameworkType;

							values[0] = parameter.IfxType.ToString().ToUpper();

							frameworkType = (string)mapper.MapValuesToConcept("", "FRAMEWORKDATATYPE", values);
							codeTryCatchFinallyStatement.TryStatements.Add(new CodeSnippetExpression(valueName + " = (" + frameworkType + ")" + "(ifxDataAdapter1.SelectCommand.Parameters[\"" +
									parameter.ParameterName.Replace("@", "") + "\"]" + ".Value)"));
						}
					}
				}

				CodeCatchClause codeCatchClause = new CodeCatchClause("ex", new CodeTypeReference("IfxException"));
				codeCatchClause.Statements.Add(new CodeThrowExceptionStatement(new CodeVariableReferenceExpression("ex")));
				codeTryCatchFinallyStatement.CatchClauses.Add(codeCatchClause);
				codeTryCatchFinallyStatement.FinallyStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("ifxConnection1"), "Close", new CodeExpression[0]));
				method.Statements.Add(codeTryCatchFinallyStatement);
				method.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ds")));
				typeDeclaration.Members.Add(method);
				CodeAttributeDeclaration webServiceAttribute = new CodeAttributeDeclaration("WebService");
				typeDeclaration.CustomAttributes.Add(webServiceAttribute);
				CodeAttributeDeclaration webServiceBindingAttribute = new CodeAttributeDeclaration("WebServiceBinding");
				typeDeclaration.CustomAttributes.Add(webServiceBindingAttribute);
				CodeAttributeDeclaration scriptServiceAttribute = new CodeAttributeDeclaration("ScriptService");
				typeDeclaration.CustomAttributes.Add(scriptServiceAttribute);
				result = true;
			}
			catch
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Adds the DataSet-returning Select method. Unlike Shred, it supports array parameters,
		/// adds ScriptService only when includeAjax is set, and keeps the class name. Returns false
		/// if any step outside the inner tries throws.
		/// </summary>
		public static bool AddSelectMethod(IfxDataAdapter adapter, string serviceName, bool isWebService, ref CodeTypeDeclaration typeDeclaration, bool includeAjax)
		{
			bool result = false;

			try
			{
				CodeMemberMethod method;
				string commandText;

				// Removing the return parameter first keeps it out of the method signature. If the
				// lookup by "RETURN" throws, the first parameter is removed instead, but only when
				// its direction is ReturnValue. Failures in both attempts are ignored.
				if (adapter.SelectCommand.CommandType == CommandType.StoredProcedure)
				{
					try
					{
						IfxParameter returnParameter = adapter.SelectCommand.Parameters["RETURN"];
						adapter.SelectCommand.Parameters.Remove(returnParameter);
					}
					catch
					{
						try
						{
							IfxParameter firstParameter = adapter.SelectCommand.Parameters[0];

							if (firstParameter.Direction == ParameterDirection.ReturnValue)
							{
								adapter.SelectCommand.Parameters.Remove(firstParameter);
							}
						}
						catch
						{
						}
					}
				}

				method = new CodeMemberMethod();

				if (isWebService)
				{
					CodeAttributeDeclaration webMethodAttribute = new CodeAttributeDeclaration("WebMethod");
					method.CustomAttributes.Add(webMethodAttribute);
				}

				method.Name = "Select";
				method.ReturnType = new CodeTypeReference("DataSet");
				method.Attributes = MemberAttributes.Public;
				method.Statements.Add(new CodeVariableDeclarationStatement(typeof(IfxConnection), "ifxConnection1", new CodeObjectCreateExpression(typeof(IfxConnection))));
				method.Statements.Add(new CodeVariableDeclarationStatement(typeof(IfxDataAdapter), "ifxDataAdapter1", new CodeObjectCreateExpression(typeof(IfxDataAdapter))));
				method.Statements.Add(new CodeVariableDeclarationStatement(typeof(IfxCommand), "ifxSelectCommand1", new CodeObjectCreateExpression(typeof(IfxCommand))));
				method.Statements.Add(new CodeSnippetExpression("ifxConnection1.ConnectionString = \"" + adapter.SelectCommand.Connection.ConnectionString + "\""));
				method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1.SelectCommand = ifxSelectCommand1"));
				method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1.SelectCommand.CommandType = CommandType." + adapter.SelectCommand.CommandType));
				commandText = adapter.SelectCommand.CommandText;
				StringHelper.SweepCommandText(ref commandText);
				if (string.Compare(projectLanguage, "CSharp", true) == 0)
				{
					method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1.SelectCommand.CommandText = @\"" + commandText + "\""));
				}
				else
				{
					method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1.SelectCommand.CommandText = \"" + commandText + "\""));
				}

				foreach (IfxParameter parameter in adapter.SelectCommand.Parameters)
				{
					CodeParameterDeclarationExpression declaration = new CodeParameterDeclarationExpression(TypeMapping.Mapping[parameter.IfxType], parameter.ParameterName.Replace("@", "") + "_param");

					if (parameter.Direction == ParameterDirection.InputOutput)
					{
						declaration.Direction = FieldDirection.Ref;
					}
					else if (parameter.Direction == ParameterDirection.Output || parameter.Direction == ParameterDirection.ReturnValue)
					{
						declaration.Direction = FieldDirection.Out;
					}

					// Array parameters become one-dimensional arrays named after the DbType, so
					// DbType.Int32 gives an "Int32[]" argument. That name relies on the generated
					// using System line to resolve.
					if (parameter.ArrayLength > 0)
					{
						declaration.Type.ArrayRank = 1;
						declaration.Type.BaseType = parameter.DbType.ToString();
					}

					method.Parameters.Add(declaration);
				}

				foreach (IfxParameter parameter in adapter.SelectCommand.Parameters)
				{
					if (adapter.SelectCommand.CommandType != CommandType.StoredProcedure)
					{
						method.Statements.Add(new CodeSnippetExpression(string.Format("ifxDataAdapter1.SelectCommand.Parameters.Add(\"{0}\", IfxType.{1}).Value = {2}", parameter.ParameterName, parameter.IfxType, parameter.ParameterName.Replace("@", "") + "_param")));
					}
					else if (parameter.ParameterName != "RETURN")
					{
						if (parameter.Direction != ParameterDirection.Input)
						{
							method.Statements.Add(new CodeSnippetExpression(string.Format("ifxDataAdapter1.SelectCommand.Parameters.Add(\"{0}\", IfxType.{1})", parameter.ParameterName, parameter.IfxType)));
						}
						else
						{
							method.Statements.Add(new CodeSnippetExpression(string.Format("ifxDataAdapter1.SelectCommand.Parameters.Add(\"{0}\", IfxType.{1}).Value = {2}", parameter.ParameterName, parameter.IfxType, parameter.ParameterName.Replace("@", "") + "_param")));

							// The ArrayLength is copied into the generated code, for example
							// Parameters["name"].ArrayLength = 10. The extra arguments passed to
							// string.Format are not used by this format string.
							if (parameter.ArrayLength > 0)
							{
								method.Statements.Add(new CodeSnippetExpression(string.Format("ifxDataAdapter1.SelectCommand.Parameters[\"{0}\"].ArrayLength = " + Convert.ToString(parameter.ArrayLength), parameter.ParameterName, parameter.IfxType, parameter.ParameterName.Replace("@", "") + "_param")));
							}
						}
					}
				}

				method.Statements.Add(new CodeSnippetExpression("ifxDataAdapter1.SelectCommand.Connection = ifxConnection1"));
				method.Statements.Add(new CodeVariableDeclarationStatement(typeof(System.Data.DataSet), "ds", new CodeObjectCreateExpression(typeof(DataSet))));

				CodeTryCatchFinallyStatement codeTryCatchFinallyStatement = new CodeTryCatchFinallyStatement();
				codeTryCatchFinallyStatement.TryStatements.Add(new CodeSnippetExpression("ifxDataAdapter1.Fill(ds)"));

				// For stored procedures, output and in/out values are copied back into the ref/out
				// arguments after Fill, exactly as in AddShredMethod.
				if (adapter.SelectCommand.CommandType == CommandType.StoredProcedure)
				{
					foreach (IfxParameter parameter in adapter.SelectCommand.Parameters)
					{
						if (parameter.ParameterName != "RETURN"
							&& (parameter.Direction == ParameterDirection.InputOutput
								|| parameter.Direction == ParameterDirection.Output
								|| parameter.Direction == ParameterDirection.ReturnValue))
						{
							string valueName = parameter.ParameterName.Replace("@", "") + "_param";
							VSDataObjectConceptMapper mapper = new VSDataObjectConceptMapper();
							object[] values = new object[1];
							string frameworkType;

							values[0] = parameter.IfxType.ToString().ToUpper();

							frameworkType = (string)mapper.MapValuesToConcept("", "FRAMEWORKDATATYPE", values);
							codeTryCatchFinallyStatement.TryStatements.Add(new CodeSnippetExpression(valueName + " = (" + frameworkType + ")" + "(ifxDataAdapter1.SelectCommand.Parameters[\"" +
									parameter.ParameterName.Replace("@", "") + "\"]" + ".Value)"));
						}
					}
				}

				CodeCatchClause codeCatchClause = new CodeCatchClause("ex", new CodeTypeReference("IfxException"));
				codeCatchClause.Statements.Add(new CodeThrowExceptionStatement(new CodeVariableReferenceExpression("ex")));
				codeTryCatchFinallyStatement.CatchClauses.Add(codeCatchClause);
				codeTryCatchFinallyStatement.FinallyStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("ifxConnection1"), "Close", new CodeExpression[0]));
				method.Statements.Add(codeTryCatchFinallyStatement);
				method.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ds")));
				typeDeclaration.Members.Add(method);
				CodeAttributeDeclaration webServiceAttribute = new CodeAttributeDeclaration("WebService");
				typeDeclaration.CustomAttributes.Add(webServiceAttribute);
				CodeAttributeDeclaration webServiceBindingAttribute = new CodeAttributeDeclaration("WebServiceBinding");
				typeDeclaration.CustomAttributes.Add(webServiceBindingAttribute);

				// ScriptService is added only when the dialog asked for AJAX support, which
				// matches the optional using line written by WriteWebServiceFiles.
				if (includeAjax)
				{
					CodeAttributeDeclaration scriptServiceAttribute = new CodeAttributeDeclaration("ScriptService");
					typeDeclaration.CustomAttributes.Add(scriptServiceAttribute);
				}

				result = true;
			}
			catch
			{
				result = false;
			}

			return result;
		}
	}
}
