// Stand-in for the leaderboards service, which is not rebuilt: a submitted score is written out
// through Debug.Log.
using UnityEngine;

public class SocialPlatformsHelper {
	public static readonly SocialPlatformsHelper SharedInstance = new SocialPlatformsHelper();

	public void SubmitScore(int score, string leaderboardId){
		Debug.Log("Leaderboard " + leaderboardId + ": " + score);
	}
}
