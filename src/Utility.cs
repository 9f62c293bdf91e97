using UnityEngine;

public class Utility {
	
	/// <summary>
	/// Told when the promo video starts and when it stops.
	/// </summary>
	public static WebGLVideoPlayerInterface videoPlayerDelegate;
	
	public static int CalculateLevelFromExp(int exp){
		int level = 1;
		while(exp >= Constants.GetLevelData(level).expToNext){
			level++;
		}
		return level;
	}
	
	/// <summary>
	/// Adds a round's score to the experience and moves the level on. True when a level was gained.
	/// </summary>
	public static bool UpdateExp(int score){
		int oldLevel				= Global.Instance.userLevel;
		UserPreferences.UserExp		+= score;
		Global.Instance.userLevel	= CalculateLevelFromExp(UserPreferences.UserExp);
		return Global.Instance.userLevel > oldLevel;
	}
	
	public static void DeviceVibrate(){
		Handheld.Vibrate();
	}
	
	/// <summary>
	/// Help shows until the player has gained any experience.
	/// </summary>
	public static bool ToShowHelp(){
		return UserPreferences.UserExp == 0;
	}
	
	public static void PlayVideo(string fileName, bool showControls){
		if(videoPlayerDelegate != null){
			videoPlayerDelegate.webGLVideoPlayerVideoDidPlay();
		}
		Handheld.PlayFullScreenMovie(fileName, Color.black, showControls ? FullScreenMovieControlMode.Full : FullScreenMovieControlMode.Hidden);
		if(videoPlayerDelegate != null){
			videoPlayerDelegate.webGLVideoPlayerVideoDidStop();
		}
	}
	
	public static void OpenURL(string url){
		Application.OpenURL(url);
	}
}
