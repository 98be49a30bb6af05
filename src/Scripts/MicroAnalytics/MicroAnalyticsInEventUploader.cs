using System.Collections.Generic;

namespace CA.MicroAnalytics
{
    // What EventUploader calls back on MicroAnalytics: the upload's outcome and the pack to send in the background.
    public interface MicroAnalyticsInEventUploader
    {
        void ScheduleEventsForBGSending();

        /// <summary>
        /// Both outcomes name their events by guid.
        /// </summary>
        void OnEventsSuccessfulyUploaded(List<string> guids);

        void OnEventsFailedToUpload(List<string> guids);
    }
}
