using UnityEngine;

/// <summary>
/// Reveals the scene at start, and fades to black before another scene is loaded.
/// </summary>
public class SceneFadeInOut : MonoBehaviour, FadeInOutInterface {
	
	[SerializeField]
	private FadeInOut			fadeInOut;
	
	private string				levelToLoad;
	
	void Start () {
		fadeInOut.fadeInOutInterface = this;
		fadeInOut.FadeOut();
	}
	
	public void LoadLevel(string levelName){
		levelToLoad = levelName;
		fadeInOut.FadeIn();
	}
	
	public void ReloadLevel(){
		LoadLevel(Application.loadedLevelName);
	}
	
	public void FadeInOutDidFadeIn(){
		Application.LoadLevel(levelToLoad);
	}
	
	public void FadeInOutDidFadeOut(){
	}
}
