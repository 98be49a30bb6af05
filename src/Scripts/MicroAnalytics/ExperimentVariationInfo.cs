using System;
using UnityEngine;
using SimpleJSON;

[Serializable]
public class ExperimentVariationInfo {
    
    [SerializeField] ExperimentData data;
    [SerializeField] string variationName = "default";

    public ExperimentVariationInfo() {

    }

    public ExperimentVariationInfo(JSONNode node, bool isDefault) {
        variationName = isDefault ? "default" : node["variationName"].Value;
        data = new ExperimentData(node["data"], isDefault);
    }

    public string VariationName {
        get { return variationName; }
    }

    public ExperimentData Data {
        get { return data; }
    }
     
   public JSONNode GetJsonData () {
        JSONNode root = new JSONClass();

        root["variationName"]  = variationName;
        root["data"] = data.GetJsonData();

        return root;
   }
}
