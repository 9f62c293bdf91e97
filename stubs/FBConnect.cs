// Stand-in for the Facebook connection, a sign-in service that is not rebuilt: it initialises at once
// and writes each post out through Debug.Log instead of posting it.
using System;
using UnityEngine;

public class FBConnect {
	public static readonly FBConnect SharedInstance = new FBConnect();

	public bool IsInitialized { get; private set; }

	public void init(Action onInitComplete){
		IsInitialized = true;
		Debug.Log("Facebook initialised");
		onInitComplete();
	}

	public void ShareFeed(string link, string description, string name, string caption, string picture, Action<bool> callback){
		Debug.Log("Facebook post: " + description + " (" + link + ")");
		callback(true);
	}
}
