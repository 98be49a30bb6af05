/*
 * Saves on a timer and on app background events, without checking playerData.NeedSave: after more
 * than 20 seconds of accumulated frame time, on focus loss, and on pause.
 */
using UnityEngine;

namespace Data
{
    public class LessRestrictedSave : NeedSaveDetector
    {
        private const int AUTO_SAVE_TIME_PERIOD = 20;

        private float currentTime;

        public LessRestrictedSave(ISaveable playerData, System.Action trySave) : base(playerData, trySave)
        {
        }
        
        public override void Update()
        {
            currentTime += Time.deltaTime;
            if (currentTime > AUTO_SAVE_TIME_PERIOD)
            {
                // Resetting to zero drops the overshoot: a period ending at 20.03 s restarts at 0,
                // not 0.03.
                currentTime = 0;
                TrySave();
            }
        }

        public override void OnApplicationFocus(bool focus)
        {
            if(!focus)
                TrySave();
        }

        public override void OnApplicationPause(bool pause)
        {
            if(pause)
                TrySave();
        }
    }
}
