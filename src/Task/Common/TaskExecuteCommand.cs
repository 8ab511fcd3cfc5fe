using System.Diagnostics;
using System.Text;

namespace IBM.Data.Tools.Task.Common
{
	/// <summary>
	/// Runs one command line as a process. The task is handed to its task manager when it starts;
	/// a program that cannot be started throws from Run*.
	/// </summary>
	public class TaskExecuteCommand
	{
		private readonly TaskManager taskManager;

		public TaskExecuteCommand(string command, string arguments, TaskManager taskManager)
		{
			Command = command;
			Arguments = arguments;
			this.taskManager = taskManager;
		}

		/// <summary>The program to run.</summary>
		public string Command { get; }

		/// <summary>Its command-line arguments.</summary>
		public string Arguments { get; }

		/// <summary>Starts the program and returns at once.</summary>
		public void RunAsync()
		{
			taskManager.Add(this);

			Process.Start(CreateStartInfo(false)).Dispose();
		}

		/// <summary>Runs the program to its end; output is what it wrote to stdout, then stderr.</summary>
		public void RunSync(out string output)
		{
			StringBuilder errors = new StringBuilder();

			taskManager.Add(this);

			using (Process process = new Process())
			{
				process.StartInfo = CreateStartInfo(true);
				process.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e)
				{
					if (e.Data != null)
					{
						errors.AppendLine(e.Data);
					}
				};

				process.Start();
				process.BeginErrorReadLine();
				output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
			}

			output += errors.ToString();
		}

		private ProcessStartInfo CreateStartInfo(bool redirect)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo(Command, Arguments);

			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardOutput = redirect;
			startInfo.RedirectStandardError = redirect;

			return startInfo;
		}
	}
}
