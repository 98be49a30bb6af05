/*
 * Waits at startup until the static BlockingTasks report none left, or until a timeout passes. It
 * then loads the gameplay scene additively.
 */
using SelbeDor;
using UnityEngine;

public class ScenesDirector : MonoBehaviour
{
	//  INSPECTOR VARUABLES  //
	[SerializeField] private SceneLoader sceneLoader = null;
	[SerializeField] private GCCollector gcCollector = null;
	[SerializeField] private GameObject loading = null;


	public static BlockingTasks BlockingTasks = new BlockingTasks();


	/////////////
	//  START  //
	/////////////
	private void Start()
	{
		StartCoroutine(WaitForBlockingTasks(OpenFirstScene));
	}

	private System.Collections.IEnumerator WaitForBlockingTasks(System.Action afterWaitAction)
	{
		var stopwatch = new Stopwatch();
		stopwatch.ResetAndStart();
		// The wait is never under 5 seconds: a remote timeout of 10 gives 15.
		float maxWaitTime = Mathf.Max(5.0f, RV.RV.DownloadingRemoteDataTimeout + 5.0f);

		while (true)
		{
			bool noTasksLeft = !BlockingTasks.BlockingTasksLeft();

			if (noTasksLeft)
			{
				break;
			}
			if (stopwatch.Elapsed.TotalSeconds > maxWaitTime)
			{
				// On timeout the event is logged and the scene opens anyway.
				Other.ScenesDirectorBlockingTasksTimeout.LogEvent(maxWaitTime);
				break;
			}

			// Checks again each frame.
			yield return null;
		}

		afterWaitAction();
	}


	//////////////////
	//  OPEN SCENE  //
	//////////////////
	public void OpenFirstScene()
	{
		OpenMainScene();
	}

	private void OpenMainScene()
	{
		sceneLoader.LoadSceneAdditive(SceneNames.GameplayScene);
	}
}
