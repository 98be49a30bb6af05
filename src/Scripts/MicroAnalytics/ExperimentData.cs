using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SimpleJSON;
using System.Reflection;

// Used as a structure for fields, that defines behaviour
// which was chosen after AB-experiment

[Serializable]
public class ExperimentData
{
    #region Fields

    [SerializeField] int mask;
    [SerializeField] bool ignoreThisVariable;       // Serves like a filler, because I cannot get empty mask from reflection

    #endregion

    #region Public methods

    public ExperimentData () {

    }

    // Creates copy
    public ExperimentData (ExperimentData toCopy) {
        List<string> allVariableNames = GetAllVariableNames(true);
        foreach (string variableName in allVariableNames) {
            object value = GetFieldValue(toCopy, variableName);
            SetFieldValue(this, variableName, value);
        }
    }

    // Create ExperimentData from JSON
    public ExperimentData (JSONNode root, bool isDefault) {
        if (!isDefault) {
            mask = GetMaskFromActiveVariables(root.GetKeys());
        }
        else {
            mask = -1;      // All variables are active. It doesn't matter, really
        }

        List<string> activeVariableNames = GetActiveVariableNames(this);
        foreach (string variableName in activeVariableNames) {
            try {
                JSONNode node = root[variableName];
                Type type = GetFieldType(variableName);

                object parsedValue = null;
                if (type == typeof(int)) {
                    parsedValue = node.AsInt;
                }
                else if (type == typeof(double)) {
                    parsedValue = node.AsDouble;
                }
                else if (type == typeof(bool)) {
                    parsedValue = node.AsBool;
                }
                else if (type == typeof(float)) {
                    parsedValue = node.AsFloat;
                }
                else if (type == typeof(string)) {
                    parsedValue = node.Value;
                }
                else {
                    Debug.LogError("ExperimentData. Parsing from json - Unsupported type");
                }


                SetFieldValue(this, variableName, parsedValue);
            }
            catch (Exception ex) {
                Debug.LogError("ExperimentData. Parsing from JSON exception. Message: " + ex.Message);
            }
        }
    }

    public JSONNode GetJsonData () {
        JSONNode result = new JSONClass();

        List<string> activeVariableNames = GetActiveVariableNames(this);
        foreach (string variableName in activeVariableNames) {
            try {
                result[variableName] = GetFieldValue(this, variableName).ToString();
            }
            catch (Exception ex) {
                Debug.LogError("ExperimentData. Parsing to JSON exception. Message: " + ex.Message);
            }
        }

        return result;
    }

    public void DebugLog () {
        Debug.Log("ExperimentData:");
    }

    public static List<string> GetAllVariableNames (bool includeMask = false) {
        List<string> result = new List<string>();

        List<FieldInfo> fields = typeof(ExperimentData).GetFields(GetBindingFlags()).ToList();
        foreach (FieldInfo field in fields) {
            if (field.GetCustomAttributes(typeof(SerializeField), true).Length > 0) {
                if (includeMask || field.Name != "mask") {     // Don't include "mask"
                    result.Add(field.Name);
                }
            }
        }

        return result;
    }

    public static bool IsBitSet(int mask, int pos) {
        return (mask & (1 << pos)) != 0;
    }

    #endregion
    

    #region Private methods
    
    // (Nth bit set means Nth variable is listed in JSON)
    private static int GetMaskFromActiveVariables(List<string> activeVariables) {
        List<string> allVariables = GetAllVariableNames();

        int mask = 0;
        if (allVariables.Count == activeVariables.Count) {
            mask = -1;      // All values listed
        }
        else {
            for (int i = 0; i < allVariables.Count; i++) {
                if (activeVariables.Contains(allVariables[i])) {
                    mask |= 1 << i;
                }
            }
        }

        return mask;
    }

    public static ExperimentData Merge(ExperimentData defaultData, ExperimentData overridingData) {
        ExperimentData result = new ExperimentData(defaultData);

        List<string> variableNames = GetActiveVariableNames(overridingData);
        foreach (string variableName in variableNames) {       // Taking all fields
            object value = GetFieldValue(overridingData, variableName);
            SetFieldValue(result, variableName, value);
        }
        result.mask = overridingData.mask;

        // Now mask doesn't play important role
        // We took all available variables either from overriding data (if mask contains it),
        // or from default data (if overriding data doesn't contain it)

        return result;
    }

    public static List<string> GetActiveVariableNames(ExperimentData data) {
        List<string> result = new List<string>();
        List<string> allVariableNames = GetAllVariableNames();
        for (int i = 0; i < allVariableNames.Count; i++) {
            string variableName = allVariableNames[i];
            if (IsBitSet(data.mask, i)) {
                result.Add(variableName);
            }
        }

        return result;
    }

    public static object GetFieldValue (object source, string fieldName) {
        return GetFieldInfo(fieldName).GetValue(source);
    }

    private static void SetFieldValue(object target, string fieldName, object value) {
        GetFieldInfo(fieldName).SetValue(target, value);                
    }

    private static FieldInfo GetFieldInfo(string name) {
        return typeof(ExperimentData).GetField(name, GetBindingFlags());
    }

    private static Type GetFieldType(string name) {
        FieldInfo fieldInfo = GetFieldInfo(name);
        return fieldInfo.FieldType;
    }

    private static BindingFlags GetBindingFlags() {
        return BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic;
    }

    #endregion
}
