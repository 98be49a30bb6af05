/*
 * Downloads two PNG pictures for each notification type, a background and a big picture, and keeps
 * them on disk. The URLs are the notification asset URL, plus the gameS3Prefix folder, plus a
 * suffix. Awake builds one FileDownloader per enum value, each with its own HttpRequest component.
 * Start then replays the URL suffixes stored in DeviceData. A background download starts only when
 * its suffix changes, or when its file is missing and no request is loading; when it succeeds, the
 * same request is reused for the big picture. A failed background download schedules a whole retry
 * pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace JalvoVio
{
    public class NotificationAssetsDownloader : MonoBehaviour
    {
        #region constants

        /// <summary>
        /// Saved files are named prefix plus the integer value of the type plus suffix, e.g.
        /// FILEBG__0.png for value 0; GetBgFileName and GetBigFileName build the same names.
        /// </summary>
        private const string BGFILE_PREFIX = "FILEBG__";
        private const string BIGFILE_PREFIX = "FILEBIG__";
        private const string FILE_SUFFIX = ".png";
        /// <summary>
        /// Separates the background and big-picture suffixes within the single string stored per
        /// type in DeviceData.
        /// </summary>
        private const string DELIMITER = "||";
        /// <summary>
        /// Upper bound on retry passes for the component's lifetime, since downloadRetries is never
        /// reset.
        /// </summary>
        private const int DOWNLOAD_RETRY_COUNT_GLOBAL = 2;
        /// <summary>
        /// Passed to Invoke, so the delay is in seconds.
        /// </summary>
        private const int DOWNLOAD_RETRY_COOLDOWN = 100;

        #endregion

        /// <summary>
        /// Set to no-op delegates so they can be invoked without a null check; the int is the
        /// number of background downloads still outstanding.
        /// </summary>
        public static Action<int> OnPicDownloadedWithLeft = _ => { };
        public static Action OnBigPicDownloaded = () => { };

        [SerializeField] string gameS3Prefix;

        private int downloadRetries = 0;
        
        /// <summary>
        /// Incremented per background request started and decremented in OnBgFileDownloaded whether
        /// or not it succeeded; only DownloadAllPicIfNeeded resets it.
        /// </summary>
        private int picturesToDownload = 0;

        private List<FileDownloader> fileDownloaders = new List<FileDownloader>();

        /// <summary>
        /// Being a struct in a List, lookups return copies; that works because after Awake only
        /// state reached through the httpRequest reference is changed.
        /// </summary>
        private struct FileDownloader
        {
            public string bgDiskPath;
            public string bigDiskPath;
            public HttpRequest httpRequest;
            public LocalNotificationAdapter.NotificationType type;
        }

        private void Awake()
        {
            // Casts the loop index to the type, so entries line up with enum values 0 through
            // count minus 1.
            for (int i = 0; i < Enum.GetNames(typeof(LocalNotificationAdapter.NotificationType)).Length; i++)
            {
                fileDownloaders.Add(new FileDownloader()
                {
                    bgDiskPath = GetDiskPath($"{BGFILE_PREFIX}{i}{FILE_SUFFIX}"),
                    bigDiskPath = GetDiskPath($"{BIGFILE_PREFIX}{i}{FILE_SUFFIX}"),
                    httpRequest = gameObject.AddComponent<HttpRequest>(),
                    type = (LocalNotificationAdapter.NotificationType) i
                });
            }
        }

        private void Start()
        {
            RetryDownload();
        }

        public string GetBgFileName(LocalNotificationAdapter.NotificationType type)
        {
            return $"{BGFILE_PREFIX}{(int) type}{FILE_SUFFIX}";
        }

        public string GetBigFileName(LocalNotificationAdapter.NotificationType type)
        {
            return $"{BIGFILE_PREFIX}{(int) type}{FILE_SUFFIX}";
        }

        public bool IsBackgroundFileDownloaded(LocalNotificationAdapter.NotificationType type)
        {
            // First throws if no entry has this type.
            return File.Exists(fileDownloaders.First(v => v.type == type).bgDiskPath);
        }

        private string GetNotificationAssetURL()
        {
            var url = RV.RV.NotificationAssetsURL;
            return url;
        }

        private void DownloadAllPicIfNeeded(string bg1UrlSuffix, string bg2UrlSuffix, string bg3UrlSuffix,
            string big1UrlSuffix, string big2UrlSuffix, string big3UrlSuffix)
        {
            // Reset before a full pass, so the counter reflects only the requests this pass
            // starts.
            picturesToDownload = 0;
            DownloadSinglePicIfNeeded(LocalNotificationAdapter.NotificationType.Type1, bg1UrlSuffix, big1UrlSuffix);
            DownloadSinglePicIfNeeded(LocalNotificationAdapter.NotificationType.Type2, bg2UrlSuffix, big2UrlSuffix);
            DownloadSinglePicIfNeeded(LocalNotificationAdapter.NotificationType.Type3, bg3UrlSuffix, big3UrlSuffix);
        }

        public void CancelDownloadAndRemoveAssets()
        {
            fileDownloaders.ForEach(v =>
            {
                v.httpRequest.TryDispose();
                // File.Delete does not throw for an absent file, so types never downloaded are
                // fine here.
                File.Delete(v.bgDiskPath);
                File.Delete(v.bigDiskPath);
            });
        }

        public void DownloadSinglePicIfNeeded(LocalNotificationAdapter.NotificationType type, string bgUrlSuffix,
            string bigUrlSuffix)
        {
            string gameFolderUrl = CommonMethods.CombineUrl(GetNotificationAssetURL(), gameS3Prefix);
            FileDownloader downloader = fileDownloaders.Find(v => v.type == type);
            string oldBgUrlSuffix = GetBgCachedUrlSuffix(type);
            
            // A null or empty suffix starts nothing, e.g. an empty cache, where
            // GetBgCachedUrlSuffix returns the empty string.
            if (!String.IsNullOrEmpty(bgUrlSuffix))
            {
                // From RetryDownload, the new and cached suffixes are equal, so only a missing
                // file with no request in flight triggers a download; a different suffix from a
                // caller always restarts, even over a file already on disk.
                if ((!File.Exists(downloader.bgDiskPath) && !downloader.httpRequest.p_loading) ||
                    bgUrlSuffix != oldBgUrlSuffix)
                {
                    string urlBG = CommonMethods.CombineUrl(gameFolderUrl, bgUrlSuffix);
                    // Both old files are deleted and the new suffixes saved before sending, so a
                    // later retry pass sees the new URLs and the missing files.
                    File.Delete(downloader.bgDiskPath);
                    File.Delete(downloader.bigDiskPath);
                    SetCachedUrlSuffix(type, bgUrlSuffix, bigUrlSuffix);

                    // Disposing first drops any request still in flight for this type before its
                    // callback is replaced.
                    downloader.httpRequest.TryDispose();
                    downloader.httpRequest.OnRequestFinished = OnBgFileDownloaded;
                    downloader.httpRequest.SendRequest(urlBG, 30);
                    picturesToDownload++;
                }
            }
        }

        private void SetCachedUrlSuffix(LocalNotificationAdapter.NotificationType type, string urlBG, string urlBig)
        {
            var url = $"{urlBG}{DELIMITER}{urlBig}";
            switch (type)
            {
                case LocalNotificationAdapter.NotificationType.Type1:
                    DeviceData.NotifFileUrlToDownload1 = url;
                    break;
                case LocalNotificationAdapter.NotificationType.Type2:
                    DeviceData.NotifFileUrlToDownload2 = url;
                    break;
                case LocalNotificationAdapter.NotificationType.Type3:
                    DeviceData.NotifFileUrlToDownload3 = url;
                    break;
            }
        }

        private string GetBgCachedUrlSuffix(LocalNotificationAdapter.NotificationType type)
        {
            // A null cache becomes just the delimiter, which splits with None into two empty
            // strings, so the result is empty; a.png||b.png gives a.png.
            return (GetCachedString(type) ?? DELIMITER).Split(new string[] {DELIMITER}, StringSplitOptions.None)[0];
        }

        private string GetBigCachedUrlSuffix(LocalNotificationAdapter.NotificationType type)
        {
            // With RemoveEmptyEntries, a.png||b.png gives b.png, while a.png|| or a null cache
            // give fewer than two parts and so null, meaning no big picture.
            var splitted = (GetCachedString(type) ?? DELIMITER).Split(new string[] {DELIMITER}, StringSplitOptions.RemoveEmptyEntries);
            return splitted.Length == 2 ? splitted[1] : null;
        }

        private string GetCachedString(LocalNotificationAdapter.NotificationType type)
        {
            switch (type)
            {
                case LocalNotificationAdapter.NotificationType.Type1:
                    return DeviceData.NotifFileUrlToDownload1;
                case LocalNotificationAdapter.NotificationType.Type2:
                    return DeviceData.NotifFileUrlToDownload2;
                case LocalNotificationAdapter.NotificationType.Type3:
                    return DeviceData.NotifFileUrlToDownload3;
            }
            // Types without a case fall back to the first type's stored string.
            return DeviceData.NotifFileUrlToDownload1;
        }

        private string GetDiskPath(string fileName)
        {
            return Path.Combine(Application.persistentDataPath, fileName);
        }

        private void RetryDownload()
        {
            DownloadAllPicIfNeeded(
                GetBgCachedUrlSuffix(LocalNotificationAdapter.NotificationType.Type1),
                GetBgCachedUrlSuffix(LocalNotificationAdapter.NotificationType.Type2),
                GetBgCachedUrlSuffix(LocalNotificationAdapter.NotificationType.Type3),

                GetBigCachedUrlSuffix(LocalNotificationAdapter.NotificationType.Type1),
                GetBigCachedUrlSuffix(LocalNotificationAdapter.NotificationType.Type2),
                GetBigCachedUrlSuffix(LocalNotificationAdapter.NotificationType.Type3));
        }

        private void OnBgFileDownloaded(HttpRequest request)
        {
            // The request object identifies which type finished, since each type owns one request.
            FileDownloader v = fileDownloaders.First(f => f.httpRequest == request);
            ParseResponseAndSaveFile(request, v.bgDiskPath);
            request.ClearCachedData();

            // Fires after every background attempt, failures included, with the count still
            // remaining.
            OnPicDownloadedWithLeft(--picturesToDownload);

            bool success = (request.p_error == HttpRequest.RequestError.NONE);
            // The big picture is fetched only after a successful background, reusing the same
            // request with its callback switched.
            if (success && !String.IsNullOrEmpty(GetBigCachedUrlSuffix(v.type)))
            {
                string gameFolderUrl = CommonMethods.CombineUrl(GetNotificationAssetURL(), gameS3Prefix);

                string urlBG = CommonMethods.CombineUrl(gameFolderUrl, GetBigCachedUrlSuffix(v.type));
                request.OnRequestFinished = OnBigFileDownloaded;
                request.SendRequest(urlBG, 30);
            }
        }
        private void OnBigFileDownloaded(HttpRequest request)
        {
            bool success = (request.p_error == HttpRequest.RequestError.NONE);
            // A big-picture failure only logs; no retry pass is scheduled for it, and
            // OnBigPicDownloaded fires only on success.
            if (success)
            {
                string diskPath = fileDownloaders.First(v => v.httpRequest == request).bigDiskPath;
                File.WriteAllBytes(diskPath, request.p_fileData);
                Debug.Log("NotificationAssets: downloaded BIG and saved to : " + diskPath);
                OnBigPicDownloaded();
            }
            else
                Debug.LogWarning("NotificationAssets: Cannot download notification image " + request.p_errorMessage);
        }

        private void ParseResponseAndSaveFile(HttpRequest requestObject, string diskPath)
        {
            string errorStr = requestObject.p_errorMessage;
            bool success = (requestObject.p_error == HttpRequest.RequestError.NONE);
            if (success)
            {
                File.WriteAllBytes(diskPath, requestObject.p_fileData);
                Debug.Log("NotificationAssets: downloaded and saved to : " + diskPath);
            }
            else
            {
                Debug.LogWarning("NotificationAssets: Cannot download notification image " + errorStr + " retry in " +
                                 DOWNLOAD_RETRY_COOLDOWN + " seconds");
                // Several failures within one pass schedule a single retry, because nothing is
                // added while RetryDownload is already pending.
                if (!IsInvoking(nameof(RetryDownload)))
                {
                    // Post-increment means counter values 0 and 1 pass and 2 fails, so at most two
                    // retry passes are ever scheduled.
                    if (downloadRetries++ < DOWNLOAD_RETRY_COUNT_GLOBAL)
                        Invoke(nameof(RetryDownload), DOWNLOAD_RETRY_COOLDOWN);
                }
            }
        }
    }
}
