/*
 * Uploads packs of analytics events, either by an HTTP PUT in a coroutine or, on Android and Apple
 * devices outside the editor and excluding Android API 16–20, through a native adapter that caches
 * each pack for sending. Init must run before Upload, since it stores the owner and the URL and
 * decides the path by setting initiliazed. Both paths report the pack's event GUIDs back to the
 * owner as uploaded or failed. Pausing or quitting asks the owner to schedule events for
 * background sending and then notifies the adapter; resuming re-initialises the adapter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace CA.MicroAnalytics
{
    public class EventUploader : MonoBehaviour
    {
        /// <summary>
        /// Owner that receives the upload results and is asked to schedule background sending; it
        /// is null until Init runs.
        /// </summary>
        private MicroAnalyticsInEventUploader microAnalytics;
        /// <summary>
        /// Seconds, assigned to UnityWebRequest.timeout.
        /// </summary>
        private const int TIMEOUT = 60;
        /// <summary>
        /// Cleared only while a coroutine upload is in flight; the native path never changes it.
        /// </summary>
        bool isReady = true;

        private string analyticsUrl;

        private IMicroNative microAdapter;
        /// <summary>
        /// True only after Init created a native adapter; it selects the native path in Upload and
        /// gates the pause and quit handling.
        /// </summary>
        private bool initiliazed;

        /// <summary>
        /// Matches when the OS string contains any of API-16 to API-20; such devices keep the HTTP
        /// coroutine path.
        /// </summary>
        bool IsAndroid4x
        {
            get
            {
                var android4xs = new List<string>() { "API-16", "API-17", "API-18", "API-19", "API-20" };
                return android4xs.Any(v => SystemInfo.operatingSystem.Contains(v));
            }
        }

        public void Init(MicroAnalyticsInEventUploader microAnalytics)
        {
            this.microAnalytics = microAnalytics;
            analyticsUrl = RV.RV.MicroAnalyticsURL;

            // In the editor, on those old Android versions and on any other platform, initiliazed
            // stays false and Upload falls back to HTTP.
            if (!PlatformRecognition.IsEditor && !IsAndroid4x && (PlatformRecognition.IsAndroidDevice || PlatformRecognition.IsAppleDevice))
            {
                if (PlatformRecognition.IsAndroidDevice)
                    microAdapter = new MicroProxyAndroid();
                else
                    microAdapter = new MicroProxyIOS();

                microAdapter.ClearAlarmAndInit(analyticsUrl);
                initiliazed = true;
            }
        }


        private void OnApplicationPause(bool pause)
        {
            if (initiliazed)
            {
                if (pause)
                {
                    // The owner schedules its events first, then the adapter is told the app is
                    // going to the background.
                    microAnalytics.ScheduleEventsForBGSending();
                    microAdapter.OnApplicationGoBackgroundFocus();
                }
                else
                {
                    // On resume the adapter is re-initialised with the same URL stored by Init.
                    microAdapter.ClearAlarmAndInit(analyticsUrl);
                }
            }
        }

        public void BeforeQuit()
        {
            if (initiliazed)
            {
                microAnalytics.ScheduleEventsForBGSending();
                microAdapter.OnApplicationGoBackgroundFocus();
            }
        }

        public void Upload(EventsPack eventsPack, bool willSendInBG = false)
        {
            if (!initiliazed)
            {
                // On this path willSendInBG is ignored.
                StartCoroutine(UploadMicroAnalyticsPack(eventsPack));
            }
            else
            {
                // With the default willSendInBG = false the adapter receives true; the pack counts
                // as uploaded at once, without waiting for delivery.
                microAdapter.CachePackForUpload(eventsPack.GetJSONData(), !willSendInBG);
                OnUploadSuccess(eventsPack);
            }
        }

        public bool IsReady()
        {
            return isReady;
        }

        IEnumerator UploadMicroAnalyticsPack(EventsPack eventsPack)
        {
            isReady = false;
            string postData = eventsPack.GetJSONData();

            using (var www = UnityWebRequest.Put(analyticsUrl, postData))
            {
                www.SetRequestHeader("Content-Type", "application/json");
                www.timeout = TIMEOUT;
                yield return www.Send();

                // Examples: 200 is a success, and 500 or a network error is a failure. A 400 or
                // 409 also counts as a success, so those GUIDs go to OnEventsSuccessfulyUploaded
                // rather than OnEventsFailedToUpload.
                bool isError = www.isNetworkError || www.responseCode != 200;
                bool isSuccess = !isError;
                if (www.responseCode == 400)
                {
                    Debug.LogWarning("MicroAnalytics packet rejected");
                    isSuccess = true;
                }
                else if (www.responseCode == 409)
                {
                    Debug.LogWarning("MicroAnalytics packet duplicated");
                    isSuccess = true;
                }

                if (isSuccess)
                {
                    OnUploadSuccess(eventsPack);
                }
                else
                {
                    OnUploadFailed(eventsPack);
                }

                isReady = true;
            }
        }

        private void OnUploadSuccess(EventsPack eventsPack)
        {
            microAnalytics.OnEventsSuccessfulyUploaded(eventsPack.GetEventsGuids());
        }

        private void OnUploadFailed(EventsPack eventsPack)
        {
            microAnalytics.OnEventsFailedToUpload(eventsPack.GetEventsGuids());
        }
    }
}
