/*
 * Stores each notification type's text and schedule in DeviceData and hands the matching picture
 * URLs to NotificationAssetsDownloader. SetPicsNotification writes the title, messages and
 * absolute due times, then asks the downloader for the platform's background and big picture under
 * the given S3 path. GetPicsNotification reads those strings back and parses them, returning null
 * when parsing fails or the message and date counts differ. A type is ready only when its
 * background file exists and its metadata parses. RemoveNotificationsDataAndAssets empties the
 * stored strings and deletes the downloaded files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace JalvoVio
{
    public class NotificationAssetsManager : MonoBehaviour
    {
        private const string DELIMITER = "||";
        private const string S3_BG_FILENAME = "background.png";
        private const string S3_BIG_FILENAME = "big_picture.png";
        
        [SerializeField] NotificationAssetsDownloader notificationDownloader;

        /// <summary>
        /// Parsed view of one type's stored metadata; messages[i] is paired with dates[i].
        /// </summary>
        public class NotificationData
        {
            public string title;
            public string[] messages;
            public DateTime[] dates;
            public string fileName;
        }

        public void SetPicsNotification(string title, string s3ImagePath,
            List<LocalNotificationAdapter.NotificationInfo> notificationInfos,
            LocalNotificationAdapter.NotificationType type)
        {
            SetPicMetadata(title, notificationInfos, type);

            // Chooses the file-name prefix: ios on iOS mobile, android everywhere else.
            var plat = "android";
            if (PlatformRecognition.IsIOSMobile)
                plat = "ios";

            // Only these relative suffixes are cached by the downloader, which prepends its own
            // asset URL and game folder; on iOS, path p becomes p combined with
            // ios_background.png.
            notificationDownloader.DownloadSinglePicIfNeeded(type,
                CommonMethods.CombineUrl(s3ImagePath, $"{plat}_background.png"),
                CommonMethods.CombineUrl(s3ImagePath, $"{plat}_big_picture.png"));
        }

        public NotificationData GetPicsNotification(LocalNotificationAdapter.NotificationType type)
        {
            // metadata : title, msg/time delim ||
            string title = string.Empty;
            string[] messages = null;
            DateTime[] dates = null;
            string fileNameBG = string.Empty;

            // Any exception while splitting or parsing, such as a null stored string or an
            // unreadable date, is logged and turns into null.
            try
            {
                switch (type)
                {
                    case LocalNotificationAdapter.NotificationType.Type1:
                        title = DeviceData.NotificationTitle_Type1;
                        // RemoveEmptyEntries drops the trailing empty entry left by
                        // SetPicMetadata's trailing delimiter: A||B|| gives A and B.
                        messages = DeviceData.NotificationMessages_Type1.Split(new[] {DELIMITER},
                            StringSplitOptions.RemoveEmptyEntries);
                        var datesStr = DeviceData.NotificationDatesString_Type1.Split(new[] {DELIMITER},
                            StringSplitOptions.RemoveEmptyEntries);
                        dates = datesStr.Select(CommonMethods.ReadIndependentDate).ToArray();
                        break;
                    case LocalNotificationAdapter.NotificationType.Type2:
                        title = DeviceData.NotificationTitle_Type2;
                        messages = DeviceData.NotificationMessages_Type2.Split(new[] {DELIMITER},
                            StringSplitOptions.RemoveEmptyEntries);
                        datesStr = DeviceData.NotificationDatesString_Type2.Split(new[] {DELIMITER},
                            StringSplitOptions.RemoveEmptyEntries);
                        dates = datesStr.Select(CommonMethods.ReadIndependentDate).ToArray();
                        break;
                    case LocalNotificationAdapter.NotificationType.Type3:
                        title = DeviceData.NotificationTitle_Type3;
                        messages = DeviceData.NotificationMessages_Type3.Split(new[] {DELIMITER},
                            StringSplitOptions.RemoveEmptyEntries);
                        datesStr = DeviceData.NotificationDatesString_Type3.Split(new[] {DELIMITER},
                            StringSplitOptions.RemoveEmptyEntries);
                        dates = datesStr.Select(CommonMethods.ReadIndependentDate).ToArray();
                        break;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Cannot Load Notification, reason : " + e.Message);
                return null;
            }

            // Counts must match because messages and dates are paired by index. After
            // RemoveNotificationsDataAndAssets, both strings split to empty arrays, so a non-null
            // result with no entries is returned.
            if (messages.Length != dates.Length)
            {
                Debug.LogError($"ParseProblem  msgLength {messages.Length} :: {dates.Length}" + "type" + type);
                return null;
            }

            return new NotificationData()
            {
                title = title,
                messages = messages,
                dates = dates,
                fileName = fileNameBG
            };
        }

        public void RemoveNotificationsDataAndAssets()
        {
            var s = String.Empty;
            // Empty strings rather than null, so later GetPicsNotification calls split them into
            // empty arrays instead of throwing.
            DeviceData.NotificationTitle_Type1 =
                DeviceData.NotificationTitle_Type2 =
                    DeviceData.NotificationTitle_Type3 = s;

            s = string.Empty;
            DeviceData.NotificationMessages_Type1 =
                DeviceData.NotificationMessages_Type2 =
                    DeviceData.NotificationMessages_Type3 = s;

            s = string.Empty;
            DeviceData.NotificationDatesString_Type1 =
                DeviceData.NotificationDatesString_Type2 =
                    DeviceData.NotificationDatesString_Type3 = s;
            
            // Also disposes in-flight requests; the downloader's cached URL suffixes stay, so a
            // later retry pass would fetch the files again.
            notificationDownloader.CancelDownloadAndRemoveAssets();
        }

        public string GetBgFileName(LocalNotificationAdapter.NotificationType type)
        {
            return notificationDownloader.GetBgFileName(type);
        }

        public string GetBigFileName(LocalNotificationAdapter.NotificationType type)
        {
            return notificationDownloader.GetBigFileName(type);
        }

        public bool IsReadyNotification(LocalNotificationAdapter.NotificationType type)
        {
            // Only the background file is required, not the big picture; the file check runs first
            // and skips the parse when it fails.
            return notificationDownloader.IsBackgroundFileDownloaded(type)
                   && GetPicsNotification(type) != null;
        }

        public bool IsAnyNotificationAvaillable()
        {
            // Stops at the first ready type, checked in the order Type1, Type2, Type3.
            return IsReadyNotification(LocalNotificationAdapter.NotificationType.Type1) ||
                   IsReadyNotification(LocalNotificationAdapter.NotificationType.Type2) ||
                   IsReadyNotification(LocalNotificationAdapter.NotificationType.Type3);
        }

        private bool IsAnyMetadataAvailable()
        {
            // Parses each type's metadata until one succeeds; unlike IsReadyNotification, it
            // ignores downloaded files.
            return GetPicsNotification(LocalNotificationAdapter.NotificationType.Type1) != null ||
                   GetPicsNotification(LocalNotificationAdapter.NotificationType.Type2) != null ||
                   GetPicsNotification(LocalNotificationAdapter.NotificationType.Type3) != null;
        }

        private void SetPicMetadata(string title, List<LocalNotificationAdapter.NotificationInfo> notificationInfos,
            LocalNotificationAdapter.NotificationType type)
        {
            var messages = String.Empty;
            var dates = String.Empty;

            // Each info appends its message and an absolute UTC due time, now plus v.seconds, each
            // followed by the delimiter; infos with 60 and 3600 seconds give two messages and two
            // dates one minute and one hour ahead.
            notificationInfos.ForEach(v =>
            {
                // A message that is empty or contains || splits into a different count on read,
                // making GetPicsNotification return null.
                messages += $"{v.message}{DELIMITER}";
                dates += $"{LandaTia.UtcNow.AddSeconds(v.seconds).IndependentFormat()}{DELIMITER}";
            });

            // Types without a case store nothing.
            switch (type)
            {
                case LocalNotificationAdapter.NotificationType.Type1:
                    DeviceData.NotificationTitle_Type1 = title;
                    DeviceData.NotificationMessages_Type1 = messages;
                    DeviceData.NotificationDatesString_Type1 = dates;
                    break;
                case LocalNotificationAdapter.NotificationType.Type2:
                    DeviceData.NotificationTitle_Type2 = title;
                    DeviceData.NotificationMessages_Type2 = messages;
                    DeviceData.NotificationDatesString_Type2 = dates;
                    break;
                case LocalNotificationAdapter.NotificationType.Type3:
                    DeviceData.NotificationTitle_Type3 = title;
                    DeviceData.NotificationMessages_Type3 = messages;
                    DeviceData.NotificationDatesString_Type3 = dates;
                    break;
            }
        }
    }
}
