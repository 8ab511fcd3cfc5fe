namespace IBM.Data.Tools.Task.Common
{
	/// <summary>
	/// Creates the tasks that run programs for the add-in.
	/// </summary>
	public class TaskServerDataAccess
	{
		/// <summary>
		/// A task that runs command with arguments, reported to taskManager when it starts.
		/// </summary>
		public TaskExecuteCommand createTaskExecuteCommand(string command, string arguments, TaskManager taskManager)
		{
			return new TaskExecuteCommand(command, arguments, taskManager);
		}
	}
}
