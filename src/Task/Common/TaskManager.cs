using System.Collections.Generic;

namespace IBM.Data.Tools.Task.Common
{
	/// <summary>
	/// Keeps the tasks that the add-in has started, so the host can show what ran.
	/// </summary>
	public class TaskManager
	{
		private readonly List<TaskExecuteCommand> tasks = new List<TaskExecuteCommand>();

		/// <summary>The tasks started so far, oldest first.</summary>
		public IList<TaskExecuteCommand> Tasks
		{
			get { return tasks.AsReadOnly(); }
		}

		internal void Add(TaskExecuteCommand task)
		{
			tasks.Add(task);
		}
	}
}
