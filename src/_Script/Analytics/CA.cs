/*
 * Fans analytics calls out to a set of adapter components and adds the user ID and user properties
 * to them. The CA MonoBehaviour collects IAnalyticsAdapter components in Awake, keeps the first
 * instance in the static Instance, and initializes the adapters. Callers reach it only through the
 * ICA interface, whose explicit proxies fill missing action or label arguments with null. Each
 * request becomes a parameter dictionary with category, action and label keys plus extra fields,
 * and is passed to every adapter. AnalyticsCategory and its nested generic classes derive those
 * names from type arguments and keep one-time events from repeating through PlayerPrefs flags.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System.Diagnostics;

using Debug = UnityEngine.Debug;

namespace CA {
    /// <summary>
    /// Event, ad-revenue and purchase logging entry points; each overload drops the arguments it
    /// lacks, and the CA implementation passes null for them.
    /// </summary>
    public interface ICA {
		void LogEvent(string categoryName);

		void LogEvent(string categoryName, int value);

		void LogEvent(string categoryName, float value);

		void LogEvent(string categoryName, bool value);

		void LogEvent(string categoryName, Dictionary<string, object> customParameters); 

		void LogEvent(string categoryName, string actionName);

		void LogEvent(string categoryName, string actionName, int value);

		void LogEvent(string categoryName, string actionName, float value);

		void LogEvent(string categoryName, string actionName, bool value);

		void LogEvent(string categoryName, string actionName, Dictionary<string, object> customParameters);

		void LogEvent(string categoryName, string actionName, string labelName);

		void LogEvent(string categoryName, string actionName, string labelName, int value);

		void LogEvent(string categoryName, string actionName, string labelName, float value);

		void LogEvent(string categoryName, string actionName, string labelName, bool value);

		void LogEvent(string categoryName, string actionName, string labelName, Dictionary<string, object> customParameters);


		void LogAdsTransaction(string categoryName, float estimateIncome, float incomeToReport, 
		                     string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random);

		void LogAdsTransaction(string categoryName, string actionName, float estimateIncome, float incomeToReport,
		                     string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random);

		void LogAdsTransaction(string categoryName, string actionName, string labelName, float estimateIncome, float incomeToReport, 
		                     string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random);

		void LogAdsTransaction(string categoryName, float estimateIncome, float incomeToReport,
		                     string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random, Dictionary<string, object> customParameters);

		void LogAdsTransaction(string categoryName, string actionName, float estimateIncome,
		                     float incomeToReport, string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random, Dictionary<string, object> customParameters);

		void LogAdsTransaction(string categoryName, string actionName, string labelName, float estimateIncome, float incomeToReport, 
		                     string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random, Dictionary<string, object> customParameters);


		void LogTransaction(string categoryName, string actionName, string labelName, float income, Dictionary<string, object> customParameters, CA.LogTransactionType transactionType);

		void LogTransaction(string categoryName, float income, CA.LogTransactionType transactionType);

		void LogTransaction(string categoryName, string actionName, float income, CA.LogTransactionType transactionType);

		void LogTransaction(string categoryName, string actionName, string labelName, float income, CA.LogTransactionType transactionType);

		void FlushAllEvents();

		void SetOptOut(bool optOut);

		void BeforeQuit();
	}

	/// <summary>
	/// Callers reach this component through the ICA-typed Instance; the ICA members are explicit
	/// implementations, so the private methods with the same names are not callable from outside.
	/// </summary>
	public class CA : MonoBehaviour, ICA
	{
		/// <summary>
		/// Passed unchanged to each adapter's LogTransaction along with the income.
		/// </summary>
		public enum LogTransactionType {
			FreeTrialStarted = 0,
			PaidSubscriptionActived = 1,
			InapBought = 2,
			EstimatedRevenueSum = 3
		}

		/// <summary>
		/// Every adapter loop below checks this flag; as written it yields true.
		/// </summary>
		private bool analyticsEnabled => true;
		/// <summary>
		/// Chooses the fixed per-platform test user IDs in GetUserID when the build settings enable
		/// analytics debug mode.
		/// </summary>
		private bool isDebugMode => DBs.BuildSettingsDB.AnalyticsDebugMode;

		/// <summary>
		/// Assigned in the inspector; each entry must carry an IAnalyticsAdapter component, because
		/// Awake stores whatever GetComponent returns.
		/// </summary>
		[SerializeField] private List<GameObject> analyticsAdaptersGameobjects;
        /// <summary>
        /// Built once in Awake from analyticsAdaptersGameobjects, in the same order; every fan-out
        /// loop walks this list.
        /// </summary>
        private List<IAnalyticsAdapter> analyticsAdapters;

        /// <summary>
        /// Set by the first CA to wake; later instances destroy their GameObject and leave this
        /// unchanged.
        /// </summary>
        public static ICA Instance;

		/// <summary>
		/// Order matters here: Instance is set before the adapters start and before the AppStarted
		/// milestone fires, so anything that milestone routes through Instance finds this object
		/// ready.
		/// </summary>
		private void Awake ()
		{
			analyticsAdapters = new List<IAnalyticsAdapter>();
			foreach (var analyticsAdapterGO in analyticsAdaptersGameobjects)
            {
                analyticsAdapters.Add(analyticsAdapterGO.GetComponent<IAnalyticsAdapter> ());
            }

			// A second CA returns before initialization and subscription, so its adapters are
			// never started and it never receives cloud-load callbacks.
			if (Instance == null) {
				Instance = this;
			} else {
				Destroy(gameObject);
                Debug.LogError("More than one CA instance");
				return;
			}

			InitializeAdapters();
			SetUserProperties();

			// User IDs reach the adapters only when the cloud-load event fires, not during Awake.
			PlayerDataCloudBridge.OnCloudLoaded += SetUserID;

			SelbeDor.Milestones.AppStarted.LogEvent ();
		}

		/// <summary>
		/// Removes the handler added in Awake; on a duplicate that never subscribed, removing it
		/// has no effect.
		/// </summary>
		private void OnDestroy()
		{
			PlayerDataCloudBridge.OnCloudLoaded -= SetUserID;
		}

		/// <summary>
		/// The simplest event path: only the category, action and label keys that are non-null,
		/// with no value field.
		/// </summary>
		private void LogEvent(string categoryName, string actionName, string labelName) 
		{
			var eventParameters = GetStandardParameters(categoryName, actionName, labelName);
   			LogAnalyticsEvent(eventParameters);
		}


		private void LogEvent(string categoryName, string actionName, string labelName, int value) 
		{
			var eventParameters = GetStandardParameters(categoryName, actionName, labelName);
			eventParameters.Add("value", value);
			LogAnalyticsEvent(eventParameters);
		}

		private void LogEvent(string categoryName, string actionName, string labelName, float value) 
        {
			var eventParameters = GetStandardParameters(categoryName, actionName, labelName);
			eventParameters.Add("value", value);
			LogAnalyticsEvent(eventParameters);
		}

		private void LogEvent(string categoryName, string actionName, string labelName, bool value) 
        {
			var eventParameters = GetStandardParameters(categoryName, actionName, labelName);
			eventParameters.Add("value", value);
			LogAnalyticsEvent(eventParameters);
		}

		/// <summary>
		/// Custom entries go into the same dictionary as the standard keys, so a custom key named
		/// "category", "action" or "label" (when those are present) makes Dictionary.Add throw
		/// ArgumentException.
		/// </summary>
		private void LogEvent(string categoryName, string actionName, string labelName, Dictionary<string, object> customParameters = null) 
        {
			var eventParameters = GetStandardParameters(categoryName, actionName, labelName);
            
            // A null dictionary logs the same event as the three-string overload.
            if (customParameters != null) {
    			foreach (var pair in customParameters) {
    				eventParameters.Add(pair.Key, pair.Value);
    			}
    		}

   			LogAnalyticsEvent(eventParameters);
		}

		/// <summary>
		/// Builds one dictionary: the standard keys, then random, ecpm (taken from estimateIncome),
		/// incomeToReport, countryCode and the two HTTP codes, then any custom entries. A custom
		/// key that matches one of these makes Add throw before any adapter sees the event.
		/// </summary>
		private void LogAdsTransaction (string categoryName, string actionName, string labelName, float estimateIncome, float incomeToReport, 
		                     string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random, Dictionary<string, object> customParameters = null)
		{
			var eventParameters = GetStandardParameters(categoryName, actionName, labelName);
			eventParameters.Add("random", random);
			eventParameters.Add("ecpm", estimateIncome);
			eventParameters.Add("incomeToReport", incomeToReport);
			eventParameters.Add("countryCode", countryCode);
			eventParameters.Add("heroku", herokuHttpResponseCode);
			eventParameters.Add("s3", s3HttpResponseCode);

            if (customParameters != null) {
                foreach (var pair in customParameters) {
                    eventParameters.Add(pair.Key, pair.Value);
                }
            }

			// incomeToReport is passed both as its own argument and inside the dictionary.
			LogAnalyticsAdsTransaction(incomeToReport, eventParameters);
		}

		/// <summary>
		/// Adds an "income" entry beside the standard keys; the transaction type goes to the
		/// adapters as a separate argument, not as a dictionary entry.
		/// </summary>
		private void LogTransaction (string categoryName, string actionName, string labelName, float income, LogTransactionType transactionType)
		{
			var eventParameters = GetStandardParameters(categoryName, actionName, labelName);
			eventParameters.Add("income", income);
			LogAnalyticsTransaction(income, eventParameters, transactionType);
		}

		/// <summary>
		/// Same as the overload without custom parameters, but merges the custom entries after
		/// "income"; duplicate keys throw from Dictionary.Add.
		/// </summary>
		private void LogTransaction (string categoryName, string actionName, string labelName, float income, Dictionary<string, object> customParameters, LogTransactionType transactionType)
		{
			var eventParameters = GetStandardParameters(categoryName, actionName, labelName);
			eventParameters.Add("income", income);

			if (customParameters != null) {
                foreach (var pair in customParameters) {
                    eventParameters.Add(pair.Key, pair.Value);
                }
			}

			LogAnalyticsTransaction(income, eventParameters, transactionType);
		}

		/// <summary>
		/// Subscribed to PlayerDataCloudBridge.OnCloudLoaded in Awake; GetUserID runs once for each
		/// adapter, so each adapter receives the value for the current platform and mode.
		/// </summary>
		public void SetUserID ()
		{
			if (analyticsEnabled) {
				foreach(var adapter in analyticsAdapters)
                {
					adapter.SetUserID(GetUserID());
	            }
			}
		}

		/// <summary>
		/// Each adapter is initialized and then told analytics is not opted out, so collection
		/// starts enabled until SetOptOut(true) is called.
		/// </summary>
		private void InitializeAdapters()
		{
			if (analyticsEnabled) {
				foreach(var adapter in analyticsAdapters) {
					adapter.Init();
                    adapter.SetOptOut(false);
				}
			}
		}

		/// <summary>
		/// Pushes each user property to every adapter; with an empty property dictionary no adapter
		/// call is made.
		/// </summary>
		private void SetUserProperties()
		{
			if (analyticsEnabled) {
				foreach (var pair in GetUserProperites()) {
					if (analyticsEnabled) {
						foreach(var adapter in analyticsAdapters) {
							adapter.SetUserProperty(pair.Key, pair.Value);
						}
					}
				}
			}
		}

		/// <summary>
		/// Shared sink for every LogEvent overload: user properties are refreshed first, then every
		/// adapter gets the same dictionary instance.
		/// </summary>
		private void LogAnalyticsEvent(Dictionary<string, object> parameters) 
        {
            if (analyticsEnabled) {
                SetUserProperties();
                foreach(var adapter in analyticsAdapters) {
					adapter.LogEvent(parameters);
                }

                // Logged after the adapters, so an exception from an adapter skips this console
                // line.
                Debug.Log(parameters.ToString(" | ", "CA.LogEvent"));
			}
		}

		/// <summary>
		/// Same sequence as LogAnalyticsEvent, but adapters receive the reported income as a
		/// separate value for revenue tracking.
		/// </summary>
		private void LogAnalyticsAdsTransaction(float incomeToReport, Dictionary<string, object> parameters)
		{
			if (analyticsEnabled) {
				SetUserProperties();

                foreach(var adapter in analyticsAdapters) {
					adapter.LogAdsTransaction(incomeToReport, parameters);
                }
                Debug.Log(parameters.ToString(" | ", "CA.LogAdsTransaction"));
			}
		}

		/// <summary>
		/// Same sequence as LogAnalyticsEvent, with the income and transaction type handed to each
		/// adapter separately.
		/// </summary>
		private void LogAnalyticsTransaction(float income, Dictionary<string, object> parameters, LogTransactionType transactionType)
		{
			if (analyticsEnabled) {
				SetUserProperties();
                foreach(var adapter in analyticsAdapters) {
					adapter.LogTransaction(income, parameters, transactionType);
                }
                Debug.Log(parameters.ToString(" | ", "CA.LogTransaction"));
			}
		}

		/// <summary>
		/// Asks each adapter to send any queued events; reachable only through ICA.FlushAllEvents.
		/// </summary>
		private void FlushAllEvents()
		{
			if (analyticsEnabled) {
				foreach(var adapter in analyticsAdapters) {
					adapter.FlushEvents();
                }
			}
		}

		/// <summary>
		/// Overrides the opt-out state that InitializeAdapters set to false, for every adapter.
		/// </summary>
		private void SetOptOut(bool optOut)
		{
			if (analyticsEnabled) {
				foreach(var adapter in analyticsAdapters) {
					adapter.SetOptOut(optOut);
				}
			}
		}

		/// <summary>
		/// Returns a new dictionary on each call; as written it holds no entries.
		/// </summary>
		private Dictionary<string, object> GetUserProperites () {
			var userProperties = new Dictionary<string, object>();

            if (Singleton<FenleZa.ExperimentManager>.Instance != null) {
            }

			return userProperties;
		}

		/// <summary>
		/// Keys whose argument is null are left out rather than stored with a null value. For
		/// example, ("Shop", null, "Gold") yields {category: Shop, label: Gold}.
		/// </summary>
		private Dictionary<string, object> GetStandardParameters(string categoryName, string actionName, string labelName) {
			var standardParameters = new Dictionary<string, object>();

			if (categoryName != null) {
				standardParameters.Add("category", categoryName);
			}

			if (actionName != null) {
				standardParameters.Add("action", actionName);
			}

			if (labelName != null) {
				standardParameters.Add("label", labelName);
			}

			return standardParameters;
		}

		private void DebugLogEvent(Dictionary<string, object> parameters) {
            UnityEngine.Debug.Log(parameters.ToString(" | ", "CA.LogEvent"));
		}

		/// <summary>
		/// The checks run in priority order: the editor always gets its fixed ID, even when debug
		/// mode is on. Debug builds get a fixed ID per device family, and only release device
		/// builds call CommonMethods.GetUserID.
		/// </summary>
		private string GetUserID()
		{
			string userID = null;

			if (PlatformRecognition.IsEditor) {
				userID = "EDITOR_TEST_USER";
			} else if(isDebugMode) {
				if (PlatformRecognition.IsAndroidDevice) {
					userID = "ANDROID_TEST_USER";
				} else if (PlatformRecognition.IsAppleDevice) {
					userID = "APPLE_TEST_USER";
				} else {
					userID = "STRANGE_DEVICE_TEST_USER";
				}
			} else {
				userID = CommonMethods.GetUserID();
			}

			return userID;
		}

		private const string USER_ID_KEY = "SELBEDOR_USER_ID";

        #region ICA Proxy 
        /// <summary>
        /// Each proxy fills the missing action and label with null and forwards to the private
        /// overload with matching value type, so category-only calls produce a dictionary with just
        /// the category key.
        /// </summary>
        void ICA.LogEvent(string categoryName)
        {
            LogEvent(categoryName, null, null);
		}

        void ICA.LogEvent(string categoryName, int value)
        {
            LogEvent(categoryName, null, null, value);
		}

        void ICA.LogEvent(string categoryName, float value)
        {
            LogEvent(categoryName, null, null, value);
        }

        void ICA.LogEvent(string categoryName, bool value)
        {
            LogEvent(categoryName, null, null, value);
        }

        void ICA.LogEvent(string categoryName, Dictionary<string, object> customParameters)
        {
            LogEvent(categoryName, null, null, customParameters);
        }

        void ICA.LogEvent(string categoryName, string actionName)
        {
            LogEvent(categoryName, actionName, null);
        }

        void ICA.LogEvent(string categoryName, string actionName, int value)
        {
            LogEvent(categoryName, actionName, null, value);
        }

        void ICA.LogEvent(string categoryName, string actionName, float value)
        {
            LogEvent(categoryName, actionName, null, value);
        }

        void ICA.LogEvent(string categoryName, string actionName, bool value)
        {
            LogEvent(categoryName, actionName, null, value);
        }

        void ICA.LogEvent(string categoryName, string actionName, Dictionary<string, object> customParameters)
        {
            LogEvent(categoryName, actionName, null, customParameters);
        }

        void ICA.LogEvent(string categoryName, string actionName, string labelName)
        {
            LogEvent(categoryName, actionName, labelName);
		}

        void ICA.LogEvent(string categoryName, string actionName, string labelName, int value)
        {
            LogEvent(categoryName, actionName, labelName, value);
		}

        void ICA.LogEvent(string categoryName, string actionName, string labelName, float value)
        {
            LogEvent(categoryName, actionName, labelName, value);
		}

        void ICA.LogEvent(string categoryName, string actionName, string labelName, bool value)
        {
            LogEvent(categoryName, actionName, labelName, value);
		}

        void ICA.LogEvent(string categoryName, string actionName, string labelName, Dictionary<string, object> customParameters)
        {
            LogEvent(categoryName, actionName, labelName, customParameters);
		}

        /// <summary>
        /// The short ad-transaction proxies pass null for action, label and custom parameters,
        /// giving the same dictionary shape as the full overload without those keys.
        /// </summary>
        void ICA.LogAdsTransaction(string categoryName, float estimateIncome, float incomeToReport,
                                   string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random)
        {
            LogAdsTransaction(categoryName, null, null, estimateIncome, incomeToReport,
                              countryCode, herokuHttpResponseCode, s3HttpResponseCode, random, null);
		}

        void ICA.LogAdsTransaction(string categoryName, string actionName, float estimateIncome, float incomeToReport,
                                   string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random)
        {
            LogAdsTransaction(categoryName, actionName, null, estimateIncome, incomeToReport,
                              countryCode, herokuHttpResponseCode, s3HttpResponseCode, random, null);
		}

        void ICA.LogAdsTransaction(string categoryName, string actionName, string labelName, float estimateIncome, float incomeToReport,
                                   string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random)
        {
            LogAdsTransaction(categoryName, actionName, labelName, estimateIncome, incomeToReport,
                              countryCode, herokuHttpResponseCode, s3HttpResponseCode, random, null);
		}

        void ICA.LogAdsTransaction(string categoryName, float estimateIncome, float incomeToReport,
                                   string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random, Dictionary<string, object> customParameters)
        {
            LogAdsTransaction(categoryName, null, null, estimateIncome, incomeToReport,
                              countryCode, herokuHttpResponseCode, s3HttpResponseCode, random, customParameters);
		}

        void ICA.LogAdsTransaction(string categoryName, string actionName, float estimateIncome, float incomeToReport,
                                   string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random, Dictionary<string, object> customParameters)
        {
            LogAdsTransaction(categoryName, actionName, null, estimateIncome, incomeToReport,
                              countryCode, herokuHttpResponseCode, s3HttpResponseCode, random, customParameters);
		}

        void ICA.LogAdsTransaction(string categoryName, string actionName, string labelName, float estimateIncome, float incomeToReport,
                                   string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random, Dictionary<string, object> customParameters)
        {
            LogAdsTransaction(categoryName, actionName, labelName, estimateIncome, incomeToReport,
                              countryCode, herokuHttpResponseCode, s3HttpResponseCode, random, customParameters);
		}

        void ICA.LogTransaction(string categoryName, string actionName, string labelName, float income, Dictionary<string, object> customParameters, LogTransactionType transactionType)
        {
            LogTransaction(categoryName, actionName, labelName, income, customParameters, transactionType);
		}

        /// <summary>
        /// Category-only purchase or subscription event; action and label keys are omitted.
        /// </summary>
        void ICA.LogTransaction(string categoryName, float income, LogTransactionType transactionType)
        {
            LogTransaction(categoryName, null, null, income, transactionType);
		}
        
		void ICA.LogTransaction(string categoryName, string actionName, float income, LogTransactionType transactionType)
		{
            LogTransaction(categoryName, actionName, null, income, transactionType);
		}

        void ICA.LogTransaction(string categoryName, string actionName, string labelName, float income, LogTransactionType transactionType)
        {
            LogTransaction(categoryName, actionName, labelName, income, transactionType);
		}

  		void ICA.FlushAllEvents()
		{
			FlushAllEvents();
		}

  		void ICA.SetOptOut(bool optOut)
		{
			SetOptOut(optOut);
		}

        /// <summary>
        /// Unlike the other members, this one skips the analyticsEnabled check and calls BeforeQuit
        /// on every stored adapter directly.
        /// </summary>
        void ICA.BeforeQuit()
        {
			analyticsAdapters.ForEach(v => v.BeforeQuit());
        }
		#endregion  
	}

	/// <summary>
	/// The type argument is used only for its name as the event category; nest AnalyticsAction and
	/// AnalyticsLabel inside it to supply action and label names the same way.
	/// </summary>
	public class AnalyticsCategory<Category>
		{
		public AnalyticsCategory()
		{
			return;
		}

		/// <summary>
		/// Returns the static CA.Instance, which is null until a CA component has run Awake.
		/// </summary>
		public static ICA Analytics 
		{
			get {
				return CA.Instance;
			}
		}


		/// <summary>
		/// Returns the simple type name. For example,
		/// AnalyticsCategory&lt;Purchase&gt;.CategoryName is "Purchase", with no namespace or
		/// enclosing types; a generic argument gives a name such as "List`1".
		/// </summary>
		public static string CategoryName
        {
			get
            {
				Type type = typeof(Category);
				return type.Name;
			}
		}

		/// <summary>
		/// Runs the action only if its PlayerPrefs flag is missing, then sets the flag to 1. The
		/// key depends on the type that owns the delegate's method, not on the method name, so two
		/// one-time methods on the same type share a single flag and only the first ever runs.
		/// </summary>
		public static void TryReportOneTimeEvent(Action eventToCall) 
		{
			string eventLabelInPrefs = GetEventLabelInPrefs(eventToCall.Method);
			if (PlayerPrefs.HasKey(eventLabelInPrefs) == false) 
			{
				// The flag is written after the call, so if the action throws, no flag is stored
				// and the next attempt runs it again.
				eventToCall ();
				PlayerPrefs.SetInt(eventLabelInPrefs, 1);
			}
		}

		/// <summary>
		/// Example: a method on type Inner nested in Outer in namespace Game gives
		/// "Game.Outer.Inner-WasEventReported". For a type with no namespace the key starts with a
		/// bare dot.
		/// </summary>
		private static string GetEventLabelInPrefs(MethodInfo methodInfo) 
		{
			return $"{methodInfo.ReflectedType.Namespace}.{GetTypeNameRecursive(methodInfo.ReflectedType)}-WasEventReported";
		}
		/// <summary>
		/// Walks the chain of enclosing types through ReflectedType, which is null for a top-level
		/// type, and joins the outermost name first with dots.
		/// </summary>
		private static string GetTypeNameRecursive(Type type) 
		{
			System.String typeName = type.Name;
			// Each recursion step moves one level out, so the depth equals the nesting depth of
			// the type.
			if (type.ReflectedType != null) {
				return GetTypeNameRecursive(type.ReflectedType) + "." + typeName;
			} else {
				return typeName;
			}
		}

		/// <summary>
		/// The generic parameter named Action shadows System.Action inside this class; ActionName
		/// is the simple name of that type argument.
		/// </summary>
		public class AnalyticsAction<Action>
		{
			public static string ActionName 
			{
				get {
					Type type = typeof(Action);
					return type.Name;
				}
			}


            /// <summary>
            /// LabelName works the same way as ActionName and CategoryName, using the simple name
            /// of the Label type argument.
            /// </summary>
            public class AnalyticsLabel<Label>
			{
				public static string LabelName
                {
					get
					{
						Type type = typeof(Label);
						return type.Name;
					}
				}
			}
		}
	}
}
