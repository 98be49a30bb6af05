/*
 * Loads and unloads Unity scenes through coroutines and broadcasts static events around each step.
 * A busy flag rejects new loads while one is running. Single-mode loads can be delayed by unscaled
 * time and can run an ISceneCor worker. Additive async loads return a CorData whose operation is
 * held before activation until its ActivateScene flag or ActivateLastAsyncOperation releases it,
 * which lets ScenesLoadingScreen show combined progress first. The previous scene name is recorded
 * when each load coroutine ends.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
	//  CONSTS  //
	private const float MIN_LOADING_SCENE_DURATION = 3f;


	//  PRIVATE VARS  //
	private bool m_changeCorRunning;
	private string m_previousSceneName;


	//  PROPERTIES  //
	public string p_scenePreviousName
	{
		get { return m_previousSceneName; }
		private set { m_previousSceneName = value; }
	}

	public string p_sceneName
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	/// <summary>
	/// True while a single-mode load is in progress or delayed; additive loads check it but never
	/// set it.
	/// </summary>
	public bool p_isSceneLoadingNow
	{
		get { return m_changeCorRunning; }
	}


	//  EVENTS  //
	public static Action<string> OnSceneWillLoad = (string a) => { };
	public static Action<string> OnSceneLoading = (string a) => { };
	public static Action<string> OnSceneLoaded = (string a) => { };
	public static Action<string> OnSceneWillUnload = (string a) => { };


	/// <summary>
	/// Raised just before a synchronous load, and at 70% of LoadLevelWithProgressBar's timeline.
	/// </summary>
	public static Action<string> OnAudioFadeTime = (a) => { };

	///////////
	//  AWAKE  //
	///////////
	private void Awake()
	{
	}

	private void OnEnable()
	{
		SceneManager.sceneLoaded += OnSceneLoadedAction;
	}
	private void OnDisable()
	{
		SceneManager.sceneLoaded -= OnSceneLoadedAction;
	}
	private void OnSceneLoadedAction(Scene scene, LoadSceneMode loadSceneMode)
	{
		OnSceneLoaded(scene.name);
	}


	/////////////////////
	//  LOADING QUEUE  //
	/////////////////////
	public class CorData
	{
		public ISceneCor m_corToRun;
		public string m_sceneName;
		public bool m_useLoadingScene;
		public bool m_additiveLoad;
		public bool m_async;
		/// <summary>
		/// Null until ChangeLevelCor starts the async load; readers such as ScenesLoadingScreen
		/// rely on it being set.
		/// </summary>
		public AsyncOperation asyncOperatiom;
		/// <summary>
		/// The caller sets this to let the scene activate; the shared activateAsyncOperation flag
		/// releases it as well.
		/// </summary>
		public bool ActivateScene { get; set; }

		public CorData(ISceneCor corToRun, string sceneName, bool useLoadingScene, bool additiveLoad, bool async)
		{
			this.m_corToRun = corToRun;
			this.m_sceneName = sceneName;
			this.m_useLoadingScene = useLoadingScene;
			this.m_additiveLoad = additiveLoad;
			this.m_async = async;
			ActivateScene = false;
			asyncOperatiom = null;
		}
	}

	//  PUBLIC  //
	public void Quit()
	{
		Application.Quit();
	}

	public void LoadSceneAdditive(SceneNames sceneName)
	{
		if (m_changeCorRunning)
			return;
		// Runs synchronously without raising OnSceneWillLoad and without setting the busy flag.
		StartCoroutine(ChangeLevelCor(new CorData(null, sceneName.ToString(), false, true, false)));
	}

	public CorData LoadSceneAdditiveAsync(string sceneName)
	{
		if (m_changeCorRunning)
			return null;
		// Marked pending before the coroutine starts; ChangeLevelCor clears it once activation is
		// allowed.
		asyncOperationPending = true;
		CorData corData = new CorData(null, sceneName, false, true, true);
		StartCoroutine(ChangeLevelCor(corData));
		return corData;
	}

	/// <summary>
	/// Shared by every pending async load rather than tied to one CorData; ChangeLevelCor resets
	/// both flags after allowing activation.
	/// </summary>
	bool activateAsyncOperation = false;
	bool asyncOperationPending = false;
	public void ActivateLastAsyncOperation()
	{
		activateAsyncOperation = true;
	}

	public bool IsAsyncOperationPending()
	{
		return asyncOperationPending;
	}


	public void LoadScene(string sceneName, bool useLoadingScene, float withUnscaledDelay)
	{
		if (m_changeCorRunning)
			return;

		// A delay of about zero goes to the immediate overload; otherwise the busy flag is set
		// first, so calls made during the wait are rejected.
		if (Mathf.Approximately(0, withUnscaledDelay))
		{
			LoadScene(sceneName, useLoadingScene, null);
		}
		else
		{
			m_changeCorRunning = true;
			StartCoroutine(LoadSceneWithDelay(sceneName, withUnscaledDelay, useLoadingScene));
		}
	}

	public void LoadScene(string sceneName, bool useLoadingScene = false, ISceneCor corToRun = null)
	{
		if (m_changeCorRunning)
			return;

		OnSceneWillLoad(sceneName);
		m_changeCorRunning = true;
		StartCoroutine(ChangeLevelCor(new CorData(corToRun, sceneName, useLoadingScene, false, false)));
	}

	private IEnumerator LoadSceneWithDelay(string sceneName, float withUnscaledDelay = 0, bool useLoadingScene = false)
	{
		OnSceneWillLoad(sceneName);
		float t = 0;
		while (t <= 1)
		{
			// t reaches 1 after withUnscaledDelay seconds regardless of Time.timeScale; e.g. 2 s
			// at 60 fps adds about 0.0083 per frame, roughly 120 frames.
			t += Time.unscaledDeltaTime / withUnscaledDelay;
			yield return 0;
		}

		yield return StartCoroutine(ChangeLevelCor(new CorData(null, sceneName, useLoadingScene, false, false)));
	}

	//  PRIVATE  //
	private IEnumerator ChangeLevelCor(CorData corData)
	{
		OnSceneLoading(corData.m_sceneName);

		if (corData.m_async)
		{
			if (corData.m_corToRun != null)
			{
				yield return StartCoroutine(corData.m_corToRun.Worker());
			}
			// In this path the worker runs before loading, whereas the sync path runs it after.
			AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(corData.m_sceneName, corData.m_additiveLoad ? LoadSceneMode.Additive : LoadSceneMode.Single);
			corData.asyncOperatiom = asyncOperation;
			// With activation disabled, Unity stops progress at 0.9 and keeps the scene inactive
			// until this flag turns true.
			asyncOperation.allowSceneActivation = false;
			while (!corData.ActivateScene && !activateAsyncOperation)
				yield return 0;
			// The coroutine ends without waiting for isDone; OnSceneLoaded arrives later through
			// SceneManager.sceneLoaded.
			asyncOperation.allowSceneActivation = true;
			activateAsyncOperation = false;
			asyncOperationPending = false;
		}
		else
		{
			OnAudioFadeTime(corData.m_sceneName);
			SceneManager.LoadScene(corData.m_sceneName, corData.m_additiveLoad ? LoadSceneMode.Additive : LoadSceneMode.Single);

			if (corData.m_corToRun != null)
			{
				yield return StartCoroutine(corData.m_corToRun.Worker());
			}
		}

		m_changeCorRunning = false;
		// Records whichever scene is active when the coroutine ends.
		p_scenePreviousName = p_sceneName;
	}

	private IEnumerator LoadLevelWithProgressBar(string levelName, AsyncOperation asyncOperation)
	{
		Material mat = GameObject.FindWithTag("ProgressBar").GetComponent<Renderer>().material;
		float t = 0;
		bool fadingMusicCalled = false;

		while (t <= 1)
		{
			t += Time.deltaTime / MIN_LOADING_SCENE_DURATION;
			// The bar cannot move faster than MIN_LOADING_SCENE_DURATION allows or get ahead of
			// the real load; it advances on scaled time.
			float progress = Mathf.Min(t, asyncOperation.progress, 1);

			if (t >= 0.7f && !fadingMusicCalled)
			{
				fadingMusicCalled = true;
				OnAudioFadeTime(levelName);
			}

			mat.SetFloat("_MaxX", progress);
			yield return 0;
		}
	}

	public void UnloadScene(SceneNames sceneName)
	{
		SceneManager.UnloadSceneAsync(sceneName.ToString());
	}

	public void UnloadScene(SceneNames sceneName, float delay)
	{
		StartCoroutine(UnloadSceneDelayed(sceneName, delay));
	}

	private IEnumerator UnloadSceneDelayed(SceneNames sceneName, float delay)
	{
		OnSceneWillUnload(sceneName.ToString());
		// WaitForSeconds uses scaled time, unlike the unscaled delay in LoadScene; listeners
		// receive OnSceneWillUnload before the wait starts.
		yield return new WaitForSeconds(delay);
		UnloadScene(sceneName);
	}
}
