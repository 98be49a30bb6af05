using System.Collections.Generic;

// The tasks ScenesDirector waits for before it opens the first scene: RVPlugin registers its remote config fetch.
public class BlockingTasks
{
	private readonly List<string> m_tasks = new List<string>();

	public void Add(string task)
	{
		m_tasks.Add(task);
	}

	public void Remove(string task)
	{
		m_tasks.Remove(task);
	}

	public bool BlockingTasksLeft()
	{
		return m_tasks.Count > 0;
	}
}
