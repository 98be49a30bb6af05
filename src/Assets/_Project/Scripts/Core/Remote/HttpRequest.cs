/*
 * Fetches one URL at a time with UnityWebRequest.Get inside a coroutine, stores the response code,
 * error and body, and then calls OnRequestFinished. SendRequest and OnDestroy first dispose any
 * request still running, so a component has at most one request in flight. Results stay readable
 * until the next request finishes or ClearCachedData drops the body.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

// An HTTP GET into memory over UnityWebRequest; one component sends request after request.
public class HttpRequest : MonoBehaviour
{
	//  ENUMS  //
	public enum RequestError
	{
		NONE,
		ERROR,
	}


	//  EVENTS  //
	public Action<HttpRequest> OnRequestFinished;


	//  PRIVATE VARS  //
	private UnityWebRequest m_request;
	private Coroutine m_requestCor;
	private RequestError m_error;
	private string m_errorMessage;
	private byte[] m_fileData;
	private int m_httpResponseCode;


	//  PROPERTIES  //
	public bool p_loading
	{
		// True from SendRequest until the coroutine finishes or TryDispose cancels it.
		get { return m_request != null; }
	}

	public RequestError p_error
	{
		get { return m_error; }
	}

	public string p_errorMessage
	{
		get { return m_errorMessage; }
	}

	public byte[] p_fileData
	{
		get { return m_fileData; }
	}

	public int p_httpResponseCode
	{
		get { return m_httpResponseCode; }
	}


	//////////////
	//  PUBLIC  //
	//////////////
	public void SendRequest(string url, int timeout = 0)
	{
		TryDispose();

		m_request = UnityWebRequest.Get(url);
		// In UnityWebRequest, a timeout of 0 means no timeout.
		m_request.timeout = timeout;
		m_requestCor = StartCoroutine(RequestCor(m_request));
	}

	public void TryDispose()
	{
		if (m_request != null)
		{
			StopCoroutine(m_requestCor);
			m_request.Dispose();
			m_request = null;
		}
	}

	private void OnDestroy()
	{
		TryDispose();
	}

	public void ClearCachedData()
	{
		m_fileData = null;
	}


	///////////////
	//  PRIVATE  //
	///////////////
	private IEnumerator RequestCor(UnityWebRequest request)
	{
		yield return request.SendWebRequest();

		m_httpResponseCode = (int)request.responseCode;
		if (request.isNetworkError || request.isHttpError)
		{
			m_error = RequestError.ERROR;
			m_errorMessage = request.error;
			// The body is cleared, so p_fileData is null after a failed request.
			m_fileData = null;
		}
		else
		{
			m_error = RequestError.NONE;
			m_errorMessage = string.Empty;
			m_fileData = request.downloadHandler.data;
		}

		// The request is cleared before the callback runs, so a handler can call SendRequest
		// without cancelling this coroutine.
		request.Dispose();
		m_request = null;

		if (OnRequestFinished != null)
		{
			OnRequestFinished(this);
		}
	}
}
