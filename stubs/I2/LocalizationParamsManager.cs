// Stand-in for I2 Localization's LocalizationParamsManager: named values for the {[NAME]} parameters of the Localize on the same object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    [RequireComponent(typeof(Localize))]
    public class LocalizationParamsManager : MonoBehaviour
    {
        [Serializable]
        public struct ParamValue
        {
            public string Name;
            public string Value;
        }

        public List<ParamValue> _Params = new List<ParamValue>();

        public string GetParameterValue(string ParamName)
        {
            int i = _Params.FindIndex(p => p.Name == ParamName);
            return i >= 0 ? _Params[i].Value : null;
        }

        public void SetParameterValue(string ParamName, string ParamValue, bool localize = true)
        {
            int i = _Params.FindIndex(p => p.Name == ParamName);
            var param = new ParamValue { Name = ParamName, Value = ParamValue };
            if (i >= 0)
                _Params[i] = param;
            else
                _Params.Add(param);
            var target = GetComponent<Localize>();
            if (localize && target != null)
                target.OnLocalize(true);
        }
    }
}
