/*
 * Shows a loading screen while several additive async scene loads run and fills one bar from their
 * combined progress. It then releases all of them at once and hides the screen after they finish
 * and the callback has run.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Linq;

public class ScenesLoadingScreen : MonoBehaviour
{
    [SerializeField] private GameObject loadingScreen = null;
    [SerializeField] private Image progressBar = null;

    //------------------------
    // Methods
    //------------------------
    public void LoadScenes(Action onLoadingEnd, params SceneLoader.CorData[] scenesCorData)
    {
        StartCoroutine(LoadingCor(onLoadingEnd, scenesCorData));
    }
    private IEnumerator LoadingCor(Action onLoadingEnd, params SceneLoader.CorData[] scenesCorData)
    {
        progressBar.fillAmount = 0;
        loadingScreen.SetActive(true);

        // Each held load stops at 0.9, so full progress is count × 0.9; e.g. two scenes at 0.9 and
        // 0.45 fill 1.35/1.8 = 0.75. An empty array exits after one frame.
        float maxSum = scenesCorData.Count() * 0.9f;
        float sum = 0;

        do
        {
            yield return null;
            sum = scenesCorData.Sum(x => x.asyncOperatiom.progress);
            progressBar.fillAmount = Mathf.InverseLerp(0, maxSum, sum);
        } while (sum < maxSum);

        progressBar.fillAmount = 1;

        // Activation is released only after every load has reached its hold point.
        foreach (var sceneCorData in scenesCorData)
            sceneCorData.ActivateScene = true;

        bool areAllDone = true;
        do
        {
            yield return null;
            areAllDone = AreAllDone(scenesCorData);
        } while (!areAllDone);

        if (onLoadingEnd != null)
            onLoadingEnd();

        // Waits one extra frame after the callback before hiding the screen.
        yield return null;
        loadingScreen.SetActive(false);
    }

    bool AreAllDone(SceneLoader.CorData[] scenesCorData)
    {
        bool res = true;
        foreach (var sceneCorData in scenesCorData)
            res &= sceneCorData.asyncOperatiom.isDone;
        return res;
    }
}
