// Stand-in for I2 Localization's Localize: writes its term's translation, parameters filled in, to the TextMeshPro or Text component on its object (a TextMeshPro one comes with it).
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    /// <summary>
    /// Unlike I2's Localize, which can drive several kinds of target, this stub requires a
    /// TextMeshProUGUI and writes only to a TMP_Text or Text.
    /// </summary>
    [RequireComponent(typeof(TMPro.TextMeshProUGUI))]
    public class Localize : MonoBehaviour
    {
        private static readonly Regex s_Parameter = new Regex(@"\{\[(.*?)\]\}");

        public string mTerm = string.Empty;

        public string Term { get { return mTerm; } set { SetTerm(value); } }

        public void SetTerm(string primary)
        {
            if (!string.IsNullOrEmpty(primary))
                mTerm = primary;
            OnLocalize(true);
        }

        public void OnLocalize(bool Force = false)
        {
            if ((!Force && !isActiveAndEnabled) || string.IsNullOrEmpty(mTerm))
                return;
            var parameters = GetComponents<LocalizationParamsManager>();
            string translation = s_Parameter.Replace(LocalizationManager.GetTranslation(mTerm), m =>
            {
                foreach (var p in parameters)
                    if (p.GetParameterValue(m.Groups[1].Value) is string value)
                        return value;
                return m.Value;
            });
            var tmp = GetComponent<TMP_Text>();
            var text = GetComponent<Text>();
            if (tmp != null)
                tmp.text = translation;
            else if (text != null)
                text.text = translation;
        }

        private void OnEnable()
        {
            LocalizationManager.s_Active.Add(this);
            OnLocalize();
        }

        private void OnDisable()
        {
            LocalizationManager.s_Active.Remove(this);
        }
    }
}
