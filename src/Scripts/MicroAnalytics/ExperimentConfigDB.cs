using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;


public class ExperimentConfigDB : ScriptableObject
{
    #region Inspector

    [SerializeField] ExperimentVariationInfo    defaultVariation;
    [SerializeField] List<ExperimentVariationInfo> variations;

    [Header("DEBUG")]
    [SerializeField] int testingVariationIndex;

    #endregion

    #region Methods
    
    public ExperimentData GetExperimentData (int index) {
        return ExperimentData.Merge(defaultVariation.Data, GetVariationInfo(index).Data);
    }

    public string GetVariationName (int index) {
        return string.Format("var{0}_{1}", index, GetVariationInfo(index).VariationName);
    }

    public int GetDefaultVariationIndex () {
        return 0;
    }

    public int GetTestingVariationIndex () {
        return testingVariationIndex;
    }

    public List<ObjectWithProbability<int>> GetVariationsProbabilities() {
        List<ObjectWithProbability<int>> list = new List<ObjectWithProbability<int>>();
        try {
            string[] variationsPairs = RV.RV.ExperimentWeights.TrimEnd(';').Split(';');
            bool hasNonZeroProbability = false;
            foreach (string variationPair in variationsPairs) {
                string[] weights = variationPair.Split('-');
                int variationIndex  = int.Parse(weights[0]);
                int variationWeight          = int.Parse(weights[1]);

                if (variationIndex < GetAllVariationsCount()) {      // Otherwise we will use default
                    list.Add(new ObjectWithProbability<int>(variationIndex, variationWeight));
                    
                    hasNonZeroProbability |= variationWeight > 0;
                }
            }

            if (list.Count == 0) {
                Debug.Log("ExperimentConfigDB. GetVariationsProbabilities - All variations are unavailable in this app version");
                AddDefaultVariation(list);
            }
            else if (!hasNonZeroProbability) {
                Debug.LogError("ExperimentConfigDB. GetVariationsProbabilities - All weights are zeros");
                AddDefaultVariation(list);
            }

            return list;
        }
        catch (Exception ex) {
            Debug.LogError("ExperimentConfigDB. GetVariationsProbabilities - Cannot parse remote string. Message: " + ex.Message);

            if (list.Count == 0) {
                AddDefaultVariation(list);
            }

            return list;
        }
    }

    public bool IsVariationAvailable(int index) {
        return index < GetAllVariationsCount();
    }

    public string GetDataForExport () {
        JSONNode root = new JSONClass();

        root["defaultVariation"] = defaultVariation.GetJsonData();

        root["variations"] = new JSONArray();
        foreach (ExperimentVariationInfo variationInfo in variations) {
            root["variations"].Add(variationInfo.GetJsonData());
        }

        return root.ToString();
    }

    public void SetDataFromImport (string content) {
        JSONNode root = JSON.Parse(content);

        defaultVariation = new ExperimentVariationInfo(root["defaultVariation"], true);
        
        variations = new List<ExperimentVariationInfo>();
        foreach (JSONNode variationNode in root["variations"].AsArray) {
            variations.Add(new ExperimentVariationInfo(variationNode, false));
        }
    }

    #endregion

    #region Private methods

    // We substract 1, because defaultVariation not in list
    private ExperimentVariationInfo GetVariationInfo (int index) {
        if (index == 0) {
            return defaultVariation;
        }

        if (index < variations.Count + 1) {     // +1, because first variation is default
            return variations[index - 1];
        }

        Debug.LogError("ExperimentConfigDB. GetVariationInfo - No such data to be loaded, using default as fallback");
        return defaultVariation;
    }

    private int GetAllVariationsCount () {
        return 1 + variations.Count;
    }

    private static void AddDefaultVariation(List<ObjectWithProbability<int>> list) {
        list.Add(new ObjectWithProbability<int>(0, 100f));
    }

    #endregion
}
