using UnityEngine;

public class Constants {
	
	public const bool		showFPS						= false;
	
	public const string		ArcadeLeaderboardId			= "arcade_high_scores";
	public const string		TimeSmasherLeaderboardId	= "time_smash_high_scores";
	
	/// <summary>
	/// The game's server. A setting, so it can be pointed at another machine.
	/// </summary>
	public static string	ServerBaseURL				= "http://hoops.tissotwatches.example/";
	
	/// <summary>
	/// The experience at which each level starts. The last level is the top one and has no next.
	/// </summary>
	private static readonly int[] levelStartExp = {0, 100, 250, 500, 1000};
	
	public static LevelModel GetLevelData(int level){
		float expToNext = level < levelStartExp.Length ? levelStartExp[level] : float.MaxValue;
		return new LevelModel(level, levelStartExp[level - 1], expToNext);
	}
}
