/*
 * Builds the JSON sent by the uploader. Event holds one event's JSON object and a caller-supplied
 * GUID. The object is either parsed from earlier JSON or built from parameters, with UTC and local
 * timestamps added first. EventsPack adds user, game, version, session, a new pack id and the sent
 * time. Under "eventPack" it places the platform, device ID, the events array and user properties.
 * It records the event GUIDs in array order so the results can be reported per event. GetJSONData
 * serialises the pack into the PUT body.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace CA.MicroAnalytics
{
    public class Event
    {
        private JSONNode rootNode;
        private string guid;

        /// <summary>
        /// Rebuilds an event from stored JSON; no timestamps are added, so the stored ones remain.
        /// </summary>
        public Event(string guid, string jsonData)
        {
            this.guid = guid;
            this.rootNode = JSON.Parse(jsonData);
        }

        /// <summary>
        /// The timestamps are written before the parameters, so a parameter named eventTime or
        /// eventLocalTime overwrites them.
        /// </summary>
        public Event(string guid, Dictionary<string, object> parameters)
        {
            this.guid = guid;
            this.rootNode = new JSONClass();

            rootNode["eventTime"] = LandaTia.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ");
            // Local time uses the same pattern, including the trailing Z.
            rootNode["eventLocalTime"] = LandaTia.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ");
            foreach (KeyValuePair<string, object> kv in parameters)
                Add(kv.Key, kv.Value);
        }

        public string GetGuid()
        {
            return this.guid;
        }

        public JSONNode GetJSONData()
        {
            return this.rootNode;
        }

        /// <summary>
        /// Every value is stored as a string: a bool becomes "true" or "false", a float has three
        /// decimals in CommonGetters.IndependentCultureInfo (1.5f gives "1.500"), and anything else
        /// uses ToString. The value must not be null, because GetType is called on it.
        /// </summary>
        private void Add(string key, object value)
        {
            if (value.GetType() == typeof(bool))
            {
                rootNode[key] = ((bool)value) ? "true" : "false";
            }
            else if (value.GetType() == typeof(float))
            {
                // Only an exact float takes this branch; a double falls through to ToString.
                rootNode[key] = String.Format(CommonGetters.IndependentCultureInfo, "{0:0.000}", value);
            }

            else
                rootNode[key] = value.ToString();
        }
    }

    public class EventsPack
    {
        private JSONNode rootNode = new JSONClass();
        private List<string> eventsGuids = new List<string>();

        public EventsPack(string userID, string gameBundleID, string appVersion, string sessionID, DateTime sentTime, List<Event> events, Dictionary<string, object> userProperties)
        {
            rootNode[USER_ID_KEYWORD] = userID;
            rootNode[GAME_ID_KEYWORD] = gameBundleID;
            rootNode[APP_VERSION_KEYWORD] = appVersion;
            rootNode[SESSION_ID_KEYWORD] = sessionID;
            // A fresh GUID for each pack, so the same events rebuilt into a new pack get a
            // different eventPackId.
            rootNode[GUID_KEYWORD] = Guid.NewGuid().ToString();
            rootNode[SENT_TIME_KEYWORD] = sentTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ");

            rootNode[EVENTS_PACK_KEYWORD][OS_KEYWORD] = GetPlatformName();
            rootNode[EVENTS_PACK_KEYWORD][DEVICE_ID_KEYWORD] = CommonMethods.GetDeviceID();
            rootNode[EVENTS_PACK_KEYWORD][EVENTS_KEYWORD] = new JSONArray();

            // GUIDs are appended in the same order as the events array.
            foreach (Event ev in events)
            {
                this.eventsGuids.Add(ev.GetGuid());
                rootNode[EVENTS_PACK_KEYWORD][EVENTS_KEYWORD].AsArray.Add(ev.GetJSONData());
            }

            // User properties use plain ToString, without the bool and float formatting that
            // Event.Add applies.
            foreach (KeyValuePair<string, object> kv in userProperties)
                rootNode[EVENTS_PACK_KEYWORD][USER_PROPERTIES_KEYWORD][kv.Key] = kv.Value.ToString();
        }

        public string GetJSONData()
        {
            return this.rootNode.ToString();
        }

        /// <summary>
        /// Returns the field's own list, so changes made by the caller affect this pack.
        /// </summary>
        public List<string> GetEventsGuids()
        {
            return this.eventsGuids;
        }

        /// <summary>
        /// Static counterpart of the conversion rules in Event.Add, returning the string instead of
        /// storing it.
        /// </summary>
        public static string GetValueAsString(object value)
        {
            if (value.GetType() == typeof(bool))
            {
                return ((bool)value) ? "true" : "false";
            }
            if (value.GetType() == typeof(float))
            {
                return String.Format("{0:0.000}", value);
            }
            return value.ToString();
        }

        private string GetPlatformName()
        {
            // Android is checked first and Apple TV before iOS mobile; any other platform yields
            // "NOT_RECOGNIZED".
            if (PlatformRecognition.IsAndroidDevice)
                return "Android";
            else if (PlatformRecognition.IsAppleTV)
                return "AppleTV";
            else if (PlatformRecognition.IsIOSMobile)
                return "iOS";
            else
                return "NOT_RECOGNIZED";
        }
        /// <summary>
        /// JSON key names for the pack; renaming one changes the field in the payload.
        /// </summary>
        static string USER_ID_KEYWORD = "userId";
        static string OS_KEYWORD = "operatingSystem";
        static string GAME_ID_KEYWORD = "gameId";
        static string APP_VERSION_KEYWORD = "appVersion";
        static string SESSION_ID_KEYWORD = "sessionId";
        static string GUID_KEYWORD = "eventPackId";
        static string EVENTS_PACK_KEYWORD = "eventPack";
        static string EVENTS_KEYWORD = "events";
        static string USER_PROPERTIES_KEYWORD = "userProperties";
        static string SENT_TIME_KEYWORD = "sentTime";
        static string DEVICE_ID_KEYWORD = "deviceID";
    }
}
