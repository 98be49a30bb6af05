/*
 * Base for one tutorial step: StartPart(Action) runs the subclass step unless PlayerPrefs already
 * marks it done. OnComplete marks it done, lets the subclass tidy up through SkipPart, stops
 * coroutines and calls the supplied callback. The step's start time is stored in DeviceData and
 * reused rather than reset until completion deletes it.
 */
using System;
using UnityEngine;

namespace Tutorial
{
    /// <summary>
    /// Базовый класс для частей туториала. К примеру туториал на покупку здания, на повышения уровня и тд.
    /// </summary>
    public abstract class TutorialPart : MonoBehaviour
    {
        private Action onComplete;
        protected TutorialData data;
        protected DateTime startTime;

        protected abstract void StartPart();

        protected abstract void SkipPart();

        /// <summary>
        /// The key is built from the runtime type name, so two parts of the same type share one
        /// completion flag.
        /// </summary>
        private string PrefsKey => PartName + "_TUTORIAL_PART_KEY";

        private string PartName => GetType().ToString();

        public virtual void Init(TutorialData data)
        {
            this.data = data;
        }

        public void StartPart(Action onComplete)
        {
            this.onComplete = onComplete;

            if (!IsCompleted())
            {
                Debug.Log("Tutorial. Start part :" + gameObject.name);
                // An existing stored start time is kept, so elapsed time counts from the first
                // start rather than from this call.
                if (!DeviceData.HasValueCurrentTutorialPartStartTime)
                {
                    ResetStartTime();
                }
            
                startTime = DeviceData.CurrentTutorialPartStartTime;

                StartPart();
            }
            else
            {
                OnComplete();
            }
        }

        public void ResetStartTime()
        {
            DeviceData.CurrentTutorialPartStartTime = LandaTia.UtcNow;
            startTime = LandaTia.UtcNow;
        }

        public void ForceClosePart()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Интерфейсный метод разработчика.
        /// </summary>
        public void DEBUG_CompletePart()
        {
            OnComplete();
        }

        protected void OnComplete()
        {
            // The flag is written and the start time deleted only once, but later calls still run
            // SkipPart and the callback.
            if (!IsCompleted())
            {
                PlayerPrefs.SetInt(PrefsKey, 1);
                DeviceData.DeleteCurrentTutorialPartStartTimeValue();
            }

            SkipPart();
            StopAllCoroutines();
            onComplete();
        }

        protected double GetSecondsFromPartStart()
        {
            return (LandaTia.UtcNow - startTime).TotalSeconds;
        }

        private bool IsCompleted()
        {
            return PlayerPrefs.GetInt(PrefsKey, 0) == 1;
        }
    }
}
