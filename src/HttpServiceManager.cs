/*
 * Sends GET requests to the server and passes the parsed JSON or the error text to
 * httpServiceDelegate, tagged with the service name. The object is active only while requests are
 * pending, because coroutines need an active object.
 */
using UnityEngine;
using System.Collections;

public class HttpServiceManager : MonoBehaviour {
	
	public HttpServiceManagerInterface httpServiceDelegate;
	
	private int requestsInFlight;
	
	void Start () {
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The URL is the base URL, then the service name, then a trailing slash. The object is
	/// activated before StartCoroutine, which would otherwise not run on an inactive object.
	/// </summary>
	public void Request(string serviceName, HttpParams httpParams = null){
		string url 		= Constants.ServerBaseURL+serviceName+"/";
		gameObject.SetActive(true);
		requestsInFlight++;
		StartCoroutine(httpService(serviceName,url, httpParams));
	}
	
	IEnumerator httpService(string serviceName, string url, HttpParams httpParams = null) {
		string urlPath = url+(httpParams == null ? string.Empty : httpParams.ToString());
		Debug.Log("url : "+url);
		WWW httpRequest = new WWW (urlPath);
		
		// The coroutine is suspended until the request finishes.
		yield return httpRequest;
		
		if (httpRequest.error == null) {
			JSONObject jsonObj = new JSONObject(httpRequest.text);
			// httpServiceDelegate must be assigned before any response arrives, because it is
			// called without a check.
			httpServiceDelegate.HttpServiceManagerDidReceiveData(jsonObj,serviceName);
		}else{
			Debug.Log("ERROR: " + httpRequest.error);
			httpServiceDelegate.HttpServiceManagerDidFailWithError(httpRequest.error,serviceName);
		}
		httpRequest.Dispose();
		// The object is deactivated only after the last pending request has reported.
		if(--requestsInFlight == 0)
			gameObject.SetActive(false);
	}
}
