using System.Collections;

// Work SceneLoader runs as a coroutine around a scene load.
public interface ISceneCor
{
	IEnumerator Worker();
}
