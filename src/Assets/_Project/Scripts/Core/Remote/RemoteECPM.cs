/*
 * Estimates ad income per impression from eCPM values supplied by a server and reports it to
 * analytics. At Start, if more than half a day has passed since the last successful download, it
 * requests the device's country. That response triggers two parallel requests for interstitial and
 * rewarded-video eCPM files, chosen by country and platform. Each response is JSON whose field is
 * cipher-decoded with a salt plus an inspector passphrase and then stripped of a pepper. The
 * decoded values are stored in DeviceData, and each later interstitial or rewarded-video start
 * turns the stored value into a cent-rounded income report.
 */
using JalvoVio;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;

public class RemoteECPM : MonoBehaviour
{
	//  CONSTS  //
	private const float ONE_DAY = 24 * 60 * 60;
	private const float REREQUEST_AFTER_SEC = 60.0f;
	/// <summary>
	/// Caps retries of the country request only; failures of the eCPM files are logged and not
	/// retried.
	/// </summary>
	private const int REREQUEST_TRIES = 3;


	//  INSPECTOR VARS  //
	[SerializeField] private string gameFolder;
	/// <summary>
	/// Appended to the salt from the response to form the cipher key for the country field;
	/// ecpmSecretPass plays the same role for the ecpm field.
	/// </summary>
	[SerializeField] private string countrySecretPass;
	[SerializeField] private string ecpmSecretPass;


	//  VARIABLES  //
	private UTF8Encoding encoder;

	private HttpRequest staticRequest;
	private HttpRequest videoRequest;
	private HttpRequest countryRequest;

	private int rerequestCounter;


	//  ENUMS  //
	private enum AdType
	{
		/// <summary>
		/// Member names are used verbatim as a URL path segment in GetLink, so renaming them
		/// changes which files are requested.
		/// </summary>
		Interstitial,
		RewardedVideo,
	}


	///////////////////////
	//  INIT & TERMINATE  //
	///////////////////////
	private void Awake()
	{
		encoder = new UTF8Encoding();

		// Three separate components so that each response fires its own handler; handlers are
		// attached here in Awake, before Start can send the first request.
		countryRequest = gameObject.AddComponent<HttpRequest>();
		staticRequest = gameObject.AddComponent<HttpRequest>();
		videoRequest = gameObject.AddComponent<HttpRequest>();

		countryRequest.OnRequestFinished += OnCountryRequestFinished;
		staticRequest.OnRequestFinished += OnEcpmStaticRequestFinished;
		videoRequest.OnRequestFinished += OnEcpmRewardedRequestFinished;
	}


	/////////////
	//  START  //
	/////////////
	private void Start()
	{
		SubscribeReporters();

		//  DOWNLOAD ECPM INFO BY COUNTRY FROM SERVER  //
		TimeSpan timeSinceLastDownloading = DateTime.UtcNow - DeviceData.EcpmDownloadedDate;
		if (timeSinceLastDownloading.TotalSeconds > ONE_DAY / 2)
		{
			Debug.Log("ECPM: Start to download ECPM ; seconds from last downloading :  " + timeSinceLastDownloading.TotalSeconds);
			countryRequest.SendRequest(RV.RV.CountryURL);
		}
	}


	//////////////////////
	//  INCOME REPORTER  //
	//////////////////////
	private static float CalculateIncomeToReport(float estimatedIncome, float randomValue)
	{
		// Splits the income into whole cents and a remainder, then rounds up with a probability
		// equal to the remainder's fraction of a cent, so reported sums match the estimates on
		// average. Example: 0.0237 gives a remainder of 0.0037 (0.37 of a cent), so the result is
		// 0.03 when randomValue < 0.37 and 0.02 otherwise.
		float moduleInteger = estimatedIncome % 0.01f;
		float fixedIncome = estimatedIncome - moduleInteger + ((randomValue < (moduleInteger / 0.01f)) ? 0.01f : 0);

		return fixedIncome;
	}

	private void SubscribeReporters()
	{
		AdAdapter.Instance.OnIntersistialStarted += () =>
		{
			// The stored eCPM is income per thousand impressions, so dividing by 1000 gives the
			// value of one impression; e.g. eCPM 2.5 with modifier 1 gives 0.0025.
			float estimatedIncome = (DeviceData.EcpmStatic / 1000) * RV.RV.EcpmStaticGlobalModifier;
			float randomValue = UnityEngine.Random.value;

			float fixedIncome = CalculateIncomeToReport(estimatedIncome, randomValue);

			// The random value is logged as well, so each rounding decision can be reproduced from
			// the log.
			SelbeDor.Transaction.Ecpm.Interstitial.LogAdsTransaction(
				estimatedIncome, fixedIncome, DeviceData.EcpmCountryCode,
				DeviceData.HerokuHttpCode, DeviceData.S3StaticHttpCode, randomValue);
			SelbeDor.Transaction.Metric.EstimatedRevenueSum.LogTransaction(fixedIncome);
		};

		AdAdapter.Instance.OnRewardedVideoStarted += () =>
		{
			float estimatedIncome = (DeviceData.EcpmRewarded / 1000) * RV.RV.EcpmRewardedGlobalModifier;
			float randomValue = UnityEngine.Random.value;

			float fixedIncome = CalculateIncomeToReport(estimatedIncome, randomValue);

			SelbeDor.Transaction.Ecpm.RewardedVideo.LogAdsTransaction(
				estimatedIncome, fixedIncome, DeviceData.EcpmCountryCode,
				DeviceData.HerokuHttpCode, DeviceData.S3VideoHttpCode, randomValue);
			SelbeDor.Transaction.Metric.EstimatedRevenueSum.LogTransaction(fixedIncome);
		};
	}


	///////////////////
	//  EVENTS LOGIC  //
	///////////////////
	private void OnCountryRequestFinished(HttpRequest request)
	{
		string error = countryRequest.p_errorMessage;
		var isSuccessful = countryRequest.p_error == HttpRequest.RequestError.NONE;
		if (isSuccessful)
		{
			// The decoded country selects both eCPM files, which are requested in parallel; their
			// handlers complete independently of each other.
			string code = ExtractAndDecodeField(countryRequest.p_fileData, this.countrySecretPass, "country");
			DeviceData.EcpmCountryCode = code;

			staticRequest.SendRequest(GetLink(AdType.Interstitial, code));
			videoRequest.SendRequest(GetLink(AdType.RewardedVideo, code));

			DeviceData.HerokuHttpCode = countryRequest.p_httpResponseCode;
		}
		else
		{
			Debug.LogWarning("ECPM: Cannot download json with Country info: withError:: " + error);

			// Post-increment means counts 0, 1 and 2 pass, giving three retries, each after 60
			// unscaled seconds; the counter is never reset.
			if (rerequestCounter++ < REREQUEST_TRIES)
			{
				StartCoroutine(WaitAndRerequestCountry());
			}
		}
	}
	private IEnumerator WaitAndRerequestCountry()
	{
		yield return CommonMethods.WaitForUnscaledSeconds(REREQUEST_AFTER_SEC);
		countryRequest.SendRequest(RV.RV.CountryURL);
	}

	private void OnEcpmStaticRequestFinished(HttpRequest request)
	{
		string error = staticRequest.p_errorMessage;
		var isSuccessful = staticRequest.p_error == HttpRequest.RequestError.NONE;
		if (isSuccessful)
		{
			// Either eCPM handler sets this, so one success alone postpones the next download by
			// half a day.
			DeviceData.EcpmDownloadedDate = DateTime.UtcNow;
			// The modifier is only logged here; SubscribeReporters applies it when income is
			// reported, so the stored value stays unmodified.
			DeviceData.EcpmStatic = ExtractEcpm(staticRequest.p_fileData, RV.RV.EcpmStaticGlobalModifier);
			DeviceData.S3StaticHttpCode = staticRequest.p_httpResponseCode;
		}
		else
		{
			Debug.LogWarning("ECPM: Cannot download json with Static ECPM info: withError:: " + error);
		}
	}
	private void OnEcpmRewardedRequestFinished(HttpRequest request)
	{
		string error = videoRequest.p_errorMessage;
		var isSuccessful = videoRequest.p_error == HttpRequest.RequestError.NONE;
		if (isSuccessful)
		{
			DeviceData.EcpmDownloadedDate = DateTime.UtcNow;
			DeviceData.EcpmRewarded = ExtractEcpm(videoRequest.p_fileData, RV.RV.EcpmRewardedGlobalModifier);
			DeviceData.S3VideoHttpCode = videoRequest.p_httpResponseCode;
		}
		else
		{
			Debug.LogWarning("ECPM: Cannot download json with Rewarded ECPM info: withError:: " + error);
		}
	}

	private float ExtractEcpm(byte[] httpBytes, float modifierVal)
	{
		float ecpm;
		string ecpmEncoded = ExtractAndDecodeField(httpBytes, this.ecpmSecretPass, "ecpm");
		// Invariant culture keeps '.' as the decimal separator regardless of device locale. On a
		// parse failure 0 is stored, which makes later income reports 0.
		if (float.TryParse(ecpmEncoded, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, CommonGetters.IndependentCultureInfo, out ecpm))
		{
			Debug.Log("ECPM: Ecpm decoded : " + ecpm + " : will multiply by " + modifierVal);
			return ecpm;
		}
		else
		{
			Debug.LogWarning("ECPM: Cannot decode json with ecpm " + Encoding.UTF8.GetString(httpBytes) + "result " + ecpm);
			return 0;
		}
	}
	private string ExtractAndDecodeField(byte[] httpBytes, string secretPass, string fieldKey)
	{
		try
		{
			var httpString = Encoding.UTF8.GetString(httpBytes);
			var jsonObject = SimpleJSON.JSONNode.Parse(httpString);
			// Any exception from parsing or decoding lands in the catch below and yields an empty
			// string, which ExtractEcpm then fails to parse as a number.
			string pepper = jsonObject["pepper"].Value;
			string salt = jsonObject["salt"].Value;
			string fieldEncoded = jsonObject[fieldKey].Value;

			string fieldEncrypted = VigenereCipher.Decode(FromBase64(fieldEncoded), salt + secretPass);
			// Every occurrence of the pepper is removed from the decrypted text to leave the plain
			// value.
			string fieldDecrypted = fieldEncrypted.Replace(pepper, string.Empty);

			return fieldDecrypted;
		}
		catch (Exception e)
		{
			Debug.LogWarning("ECPM: Cannot decode json with ecpm " + e.Message);
			return string.Empty;
		}
	}

	private string GetLink(AdType adType, string countryCode)
	{
		string baseURL = RV.RV.BaseEcpmURL;
		string linkToEcpmJSON = CommonMethods.CombineUrl(baseURL, gameFolder);
		// Builds base/gameFolder/platform/adType/country.json, e.g.
		// .../android/Interstitial/DE.json for country code DE.
		linkToEcpmJSON = CommonMethods.CombineUrl(linkToEcpmJSON, PlatformRecognition.IsAndroidDevice ? "android" : "ios");
		linkToEcpmJSON = CommonMethods.CombineUrl(linkToEcpmJSON, adType.ToString());
		linkToEcpmJSON = CommonMethods.CombineUrl(linkToEcpmJSON, countryCode + ".json");

		return linkToEcpmJSON;
	}
	private string FromBase64(string encodedUTF8Uri)
	{
		// Turns URL-safe '_' and '-' back into standard '/' and '+'; the UTF-8 round trip leaves
		// the text unchanged, and this text is the cipher input.
		byte[] toBase64Bytes = encoder.GetBytes(encodedUTF8Uri.Replace('_', '/').Replace('-', '+'));

		return encoder.GetString(toBase64Bytes);
	}
}
