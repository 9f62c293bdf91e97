using UnityEngine;

/// <summary>
/// The player's records and settings, kept in PlayerPrefs.
/// </summary>
public class UserPreferences {
	
	public static int HighScoreArcade{
		get{
			return PlayerPrefs.GetInt("HighScoreArcade");
		}set{
			PlayerPrefs.SetInt("HighScoreArcade", value);
		}
	}
	
	public static int HighScoreTimeSmash{
		get{
			return PlayerPrefs.GetInt("HighScoreTimeSmash");
		}set{
			PlayerPrefs.SetInt("HighScoreTimeSmash", value);
		}
	}
	
	public static int UserExp{
		get{
			return PlayerPrefs.GetInt("UserExp");
		}set{
			PlayerPrefs.SetInt("UserExp", value);
		}
	}
	
	/// <summary>
	/// Music is on until the player turns it off.
	/// </summary>
	public static bool IsMusicOn{
		get{
			return PlayerPrefs.GetInt("IsMusicOn", 1) == 1;
		}set{
			PlayerPrefs.SetInt("IsMusicOn", value ? 1 : 0);
		}
	}
}
