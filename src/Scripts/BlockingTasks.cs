// The tasks ScenesDirector waits for before it opens the first scene. No part of the game registers one.
public class BlockingTasks
{
	public bool BlockingTasksLeft()
	{
		return false;
	}
}
