/*
 * Wraps Unity WWW requests in coroutines on a persistent singleton, reporting each result to a
 * callback as a status code and text, and runs two repeating reporters that post device data to
 * the stored server URL. The static entry points forward to the instance and do nothing, or return
 * 0 or null, when no instance exists. The server version, URL, log state and payment state set
 * through them gate both reporters, which stay idle until the version is nonzero and the URL is
 * non-empty. A header value taken from responses is sent back as the Cookie header on later form
 * requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

public class HttpManager : Singleton<HttpManager>
{
	/// <summary>
	/// Filled from response headers and sent as the Cookie header by the form variant of
	/// WaitForRequest; InternalInitialize resets it to empty.
	/// </summary>
	private string m_sid;
    private int m_serverVesion;
    private string m_url;
    /// <summary>
    /// Payment state is posted only while this equals 1.
    /// </summary>
    private int m_insertLogState;
    private string m_paymentState;
	protected override void Awake()
    {
        base.Awake();
        // Keeps the object, and with it the running coroutines and stored state, across scene
        // loads.
        DontDestroyOnLoad(this);
    }

	public static void Initialize()
    {
		// Resets every field to 0 or empty, which also idles both reporters until version and URL
		// are set again.
		instance?.InternalInitialize();
	}

	public static string GetSeverUrl()
	{
		return instance?.InternalGetSeverUrl();
	}

	public static int GetInsertLogState()
	{
		if( instance == null )
		{
			return 0;
		}

		return instance.InternalGetInsertLogState();
	}

	public static void SetSeverVersion(int version)
	{
		instance?.InternalSetSeverVersion(version);
	}

	public static void SetSeverUrl(string gameUrl)
    {
		instance?.InternalSetSeverUrl(gameUrl);
	}

	public static void SetInsertLogState(string logState)
    {
		// int.Parse throws on non-numeric text; when instance is null the argument is not
		// evaluated.
		instance?.InternalSetInsertLogState(int.Parse(logState));
	}

	public static void SetInsertLogState(int logState)
	{
		instance?.InternalSetInsertLogState(logState);
	}

	public static void SetPaymentState(string state)
	{
		instance?.InternalSetPaymentState(state);
	}

	public static string GetPaymentState()
	{
		return instance?.InternalGetPaymentState();
	}

	public static int GetSeverVersion()
	{
		if( instance == null )
		{
			return 0;
		}

		// InternalSetGeverVersion reads the stored version; it does not change it.
		return instance.InternalSetGeverVersion();
	}

	public static void StartSession()
    {
		instance?.InternalStartSession();
	}

	public static void StartPaymentState()
    {
		instance?.InternalStartPaymentState();
	}

	public static void InAppPaymentState(string str)
    {
		instance?.InternalInAppPaymentState(str);
	}

	/// <summary>
	/// timeOut is compared against elapsed milliseconds, so the default of 4000 waits about four
	/// seconds.
	/// </summary>
	public static void Request(string url, Action<int, string> callback = null, float timeOut = 4000f)
	{
		instance?.InternalRequest(url, callback, timeOut);
	}

	public static void Request(string url, WWWForm form, Action<int, string> callback = null, float timeOut = 4000f)
	{
		instance?.InternalRequest(url, form, callback, timeOut);
	}
	
	private void InternalRequest(string url, Action<int, string> callback, float timeOut = 4000f)
	{
		StartCoroutine( WaitForRequest(url, callback, timeOut) );
	}

	private void InternalRequest(string url, WWWForm form, Action<int, string> callback, float timeOut = 4000f)
	{
		StartCoroutine( WaitForRequest(url, form, callback, timeOut) );
	}

	private IEnumerator WaitForRequest(string url, Action<int, string> callback, float timeOut = 4000f)
	{
        int _status = 0;
        // Elapsed time is measured by wall clock from here, not in frames.
        Stopwatch curcall = new Stopwatch();
		curcall.Start();
        using (WWW web = new WWW(url))
		{
			// Polls once per frame; leaving the loop through break also leaves the using block,
			// which disposes the request, including on timeout.
			while(true)
			{
				// TIMEOUT 체크
				if(curcall.ElapsedMilliseconds > timeOut)
				{
					if(callback != null)
					{
						// On timeout the callback gets 9998 and the elapsed milliseconds as text.
						callback(9998, curcall.ElapsedMilliseconds.ToString());
					}
					break;
				}

				yield return null;

				if(web.isDone == true)
				{
					// CallBack(err)
					if(web.error != null)
					{
						if(callback != null)
						{
							// A failed request reports the code parsed from the STATUS header when
							// present, otherwise 9999, together with the error text.
							if(web.responseHeaders.ContainsKey("STATUS"))
							{
								_status = parseResponseCode(web.responseHeaders["STATUS"]);
								callback(_status, web.error);
							}
							else
							{
								callback(9999, web.error);
							}
						}

						break;
					}
					else
					{
						// STATUS 체크
						if(web.responseHeaders.ContainsKey("STATUS"))
						{
							// Without a STATUS header _status stays 0, so a successful response
							// can reach the callback with code 0.
							_status = parseResponseCode(web.responseHeaders["STATUS"]);
						}

						// SET-COOKIE
						if(web.responseHeaders.ContainsKey("SET_COOKIE"))
						{
							m_sid = web.responseHeaders["SET_COOKIE"];
						}

						// CallBack
						if(callback != null)
						{
							callback(_status, web.text);
						}

						break;
					}
				}
			}
		}
	}

	private IEnumerator WaitForRequest(string url, WWWForm form, Action<int, string> callback, float timeOut = 4000f)
	{
        int _status = 0;
        Stopwatch curcall = new Stopwatch();
		curcall.Start();

        // The first form request after InternalInitialize sends an empty Cookie value.
        Dictionary<string, string> _sid = new Dictionary<string, string>();
        _sid.Add("Cookie", m_sid);
        using (WWW web = new WWW(url, form.data, _sid))
		{
			while(true)
			{
				// TIMEOUT 체크
				if(curcall.ElapsedMilliseconds > timeOut)
				{
					if(callback != null)
					{
						// Unlike the variant without a form, the timeout text here is empty.
						callback(9998, "");
					}
					break;
				}

				yield return null;

				if(web.isDone == true)
				{
					// callback(err)
					if(web.error != null)
					{
						if(callback != null)
						{
							if(web.responseHeaders.ContainsKey("STATUS"))
							{
								_status = parseResponseCode(web.responseHeaders["STATUS"]);
								callback(_status, web.error);
							}
							else
							{
								callback(9999, web.error);
							}
						}

						break;
					}
					else
					{
						// STATUS 체크
						if(web.responseHeaders.ContainsKey("STATUS"))
						{
							_status = parseResponseCode(web.responseHeaders["STATUS"]);
						}

						// SET-COOKIE
						if(web.responseHeaders.ContainsKey("SET-COOKIE"))
						{
							m_sid = web.responseHeaders["SET-COOKIE"];
						}

						// CallBack
						if(callback != null)
						{
							callback(_status, web.text);
						}

						break;
					}
				}
			}		
		}
	}

    /// <summary>
    /// Takes the second space-separated token of a status line, e.g. "HTTP/1.1 404 Not Found"
    /// splits into four parts and yields 404; fewer than three parts yields 0.
    /// </summary>
    private int parseResponseCode(string statusLine)
    {
        int a = 0;
        string[] b = statusLine.Split(" "[0]);
        if (b.Length < 3) // invalid response
        {
            return a;
        }

        // A failed TryParse sets a to 0, so a non-numeric code also yields 0.
        if (!int.TryParse(b[1], out a))
        {
            return a;
        }

        return a;
    }

	private void InternalInitialize()
    {
		m_sid = "";
		m_serverVesion = 0;
        m_url = "";
		m_insertLogState = 0;
		m_paymentState = "";
	}

	private void InternalSetSeverVersion(int version)
	{
		m_serverVesion = version;
	}

	private int InternalSetGeverVersion()
    {
		return m_serverVesion;
    }

	private void InternalSetSeverUrl(string gameUrl)
    {
		m_url = gameUrl;
    }

	private string InternalGetSeverUrl()
    {
		return m_url;
	}

	private void InternalStartSession()
    {
		StartCoroutine( InternalWaitSec() );
	}

	/// <summary>
	/// Posts to the health endpoint immediately and then every 300 seconds, skipping any round
	/// where the version is 0 or the URL is empty; the loop never ends once started.
	/// </summary>
	private IEnumerator InternalWaitSec()
    {
		while(true)
		{
			if(m_serverVesion != 0)
			{
				if(!string.IsNullOrEmpty(m_url))
				{
					WWWForm form = new WWWForm();
					form.AddField("user_id", SystemInfo.deviceUniqueIdentifier);
					form.AddField("os_type", "android");

					// The callback ignores the result, so failures and timeouts go unnoticed.
					Request(m_url + "/health", form, delegate(int status, string request)
					{
					});
				}
			}

			yield return new WaitForSeconds(300f);
		}
	}

	private void InternalStartPaymentState()
    {
		StartCoroutine( InternalPaymentStateWaitSec() );
	}

	/// <summary>
	/// Every 5 seconds reposts the current payment state while reporting is enabled; the state is
	/// not cleared after sending, so the same value is sent again each round until changed.
	/// </summary>
	private IEnumerator InternalPaymentStateWaitSec()
    {
		while(true)
		{
			if(m_serverVesion != 0)
			{
				if(!string.IsNullOrEmpty(m_url))
				{
					if(m_insertLogState == 1 && !string.IsNullOrEmpty(m_paymentState))
					{
						WWWForm form_log = new WWWForm();
						form_log.AddField("user_id", SystemInfo.deviceUniqueIdentifier);
						form_log.AddField("payment_log", m_paymentState);
						form_log.AddField("os_type", "android");

						Request(m_url + "/payment_state_log", form_log, delegate(int status, string request)
						{
						});
					}
				}
			}

			yield return new WaitForSeconds(5f);
		}
	}

	private void InternalSetInsertLogState(int logState)
	{
		m_insertLogState = logState;
	}

	private int InternalGetInsertLogState()
	{
		return m_insertLogState;
	}

	private void InternalSetPaymentState(string state)
	{
		m_paymentState = state;
	}

	private string InternalGetPaymentState()
	{
		return m_paymentState;
	}

	private void InternalInAppPaymentState(string str)
    {
		// Stores the state through the static setter, so the five-second reporter also picks it
		// up.
		SetPaymentState(str);

		if(m_serverVesion != 0)
		{
			if(!string.IsNullOrEmpty(m_url))
			{
				if(m_insertLogState == 1 && !string.IsNullOrEmpty(m_paymentState))
				{
					WWWForm form_log = new WWWForm();
					form_log.AddField("user_id", SystemInfo.deviceUniqueIdentifier);
					form_log.AddField("payment_log", m_paymentState);
					form_log.AddField("os_type", "android");

					// Sends a single post to payment_log under the same conditions the repeating
					// reporter checks.
					Request(m_url + "/payment_log", form_log, delegate(int status, string request)
					{
					});
				}
			}
		}
	}
}
