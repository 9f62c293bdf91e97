/*
 * Tests the level data, the HTTP request manager, the trophy lock sign and the screen fade, each
 * on its own. The class implements both callback interfaces and records each callback as a string
 * in calls, so a test can assert on the exact order of callbacks. Time is advanced by stepping
 * Engine in fixed 1/30 second frames, after the constructor has cleared the engine and the stored
 * preferences.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PartsTests : FadeInOutInterface, HttpServiceManagerInterface {
	List<string> calls = new List<string>();

	void FadeInOutInterface.FadeInOutDidFadeIn() => calls.Add("in");
	void FadeInOutInterface.FadeInOutDidFadeOut() => calls.Add("out");
	void HttpServiceManagerInterface.HttpServiceManagerDidReceiveData(JSONObject jsonObj, string serviceName) => calls.Add(serviceName + " " + jsonObj);
	void HttpServiceManagerInterface.HttpServiceManagerDidFailWithError(string error, string serviceName) => calls.Add(serviceName + " failed: " + error);

	public PartsTests(){
		Engine.Clear();
		PlayerPrefs.DeleteAll();
	}

	static void run(float seconds){
		// Steps about seconds × 30 frames; for example, 2 seconds gives 60 frames of 1/30 second
		// each.
		for (int i = 0; i < seconds * 30; i++)
			Engine.Frame(1f / 30f);
	}

	[Fact]
	public void LevelsFollowStoredExperienceUntilSet(){
		UserPreferences.UserExp = 240;
		Global.Instance.userLevel = -1;
		// With 240 stored experience the derived level is 2, and that level's threshold is 100.
		Assert.Equal(2, Global.Instance.userLevel);
		Assert.Equal(100f, Global.Instance.curLevelData.exp);
		// UpdateExp returns true only when the added experience raises the level; 240 + 9 does
		// not, and reaching 250 does.
		Assert.False(Utility.UpdateExp(9));
		Assert.True(Utility.UpdateExp(1));
		Assert.Equal(3, Global.Instance.curLevelData.level);
		Assert.True(Utility.UpdateExp(5000));
		Assert.Equal(5, Global.Instance.curLevelData.level);
		// Setting the level directly selects that level's data whatever the stored experience is.
		Global.Instance.userLevel = 4;
		Assert.Equal(500f, Global.Instance.curLevelData.exp);
	}

	[Fact]
	public void HttpServiceHandsDataOrErrorToItsDelegateOnce(){
		var httpParams = new HttpParams();
		Assert.Equal("", httpParams.ToString());
		httpParams.Add("a", 1);
		httpParams.Add("b", 2);
		// Parameters appear in the order they were added, after a leading "?".
		Assert.Equal("?a=1&b=2", httpParams.ToString());
		Assert.Equal("2", httpParams.formData().fields["b"]);

		// Binding to port 0 asks the OS for a free port, which is then released for the
		// HttpListener to use.
		var portFinder = new TcpListener(IPAddress.Loopback, 0);
		portFinder.Start();
		int port = ((IPEndPoint)portFinder.LocalEndpoint).Port;
		portFinder.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(() => {
			while (listener.IsListening) {
				HttpListenerContext context = listener.GetContext();
				// The server answers 200 only for paths under /scores/ and echoes the requested
				// path back as JSON, so the test can check the URL each request was built into.
				context.Response.StatusCode = context.Request.RawUrl.StartsWith("/scores/") ? 200 : 404;
				context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"url\":\"" + context.Request.RawUrl + "\"}"));
				context.Response.Close();
			}
		});
		Constants.ServerBaseURL = "http://127.0.0.1:" + port + "/";
		var manager = new GameObject("Http").AddComponent<HttpServiceManager>();
		manager.httpServiceDelegate = this;
		run(0.1f);
		// The manager's object stays inactive while idle and is active only while a request is
		// pending.
		Assert.False(manager.gameObject.activeSelf);
		manager.Request("scores", httpParams);
		Assert.True(manager.gameObject.activeSelf);
		run(0.1f);
		Assert.False(manager.gameObject.activeSelf);
		// Two requests are queued back to back, and the delegate hears their results in the order
		// they were queued.
		manager.Request("missing");
		manager.Request("scores");
		run(0.1f);
		Assert.False(manager.gameObject.activeSelf);
		listener.Stop();
		Assert.Equal(new[] { "scores {\"url\":\"/scores/?a=1&b=2\"}", "missing failed: 404 Not Found", "scores {\"url\":\"/scores/\"}" }, calls);
	}

	[Fact]
	public void TrophyWatchShowsTheLockSignForThreeSecondsFromTheLastCall(){
		var watch = new GameObject("Watch").AddComponent<TrophyWatch>();
		var layer = new GameObject("LockedLayer");
		var sign = new GameObject("LockedSign");
		sign.AddComponent<FadeInOut>();
		sign.AddComponent<Image>();
		// Gives the watch its dark layer and its lock sign under those field names.
		GamePlayScene.Set(watch, "lockedLayerImg", layer, "lockedImg", sign);
		run(0.1f);
		Assert.False(sign.activeSelf);
		watch.IsLocked = false;
		Assert.False(layer.activeSelf);
		watch.IsLocked = true;
		Assert.True(layer.activeSelf);

		// The sign fades in and is fully opaque within two seconds.
		watch.ShowLockedSign();
		run(2f);
		Assert.Equal(1f, sign.GetComponent<Image>().color.a);
		// Calling again at two seconds restarts the three-second window, so the sign is still
		// shown at 4.5 seconds and gone by 6.
		watch.ShowLockedSign();
		run(2.5f);
		Assert.True(sign.activeSelf);
		run(1.5f);
		Assert.False(sign.activeSelf);
	}

	[Fact]
	public void FadeInOutGoesToBlackAndBackSayingSoOnceEach(){
		var fade = new GameObject("Fade").AddComponent<FadeInOut>();
		Image image = fade.gameObject.AddComponent<Image>();
		fade.fadeInOutInterface = this;
		fade.FadeIn();
		run(0.2f);
		Assert.InRange(image.color.a, 0.2f, 0.9f);
		// Mid-fade the alpha is partial and no callback has fired yet.
		Assert.Empty(calls);
		run(1f);
		Assert.Equal(1f, image.color.a);
		fade.FadeOut();
		run(1f);
		Assert.Equal(0f, image.color.a);
		// Fading out ends at alpha 0 and deactivates the object, and each direction reports
		// exactly once.
		Assert.False(fade.gameObject.activeSelf);
		Assert.Equal(new[] { "in", "out" }, calls);
	}
}
