/*
 * Process-wide state shared between scenes: the selected game mode, the environment index, the
 * player level and that level's data. The level is worked out from stored experience on first
 * read, and the level data is reloaded whenever the level changes.
 */
using UnityEngine;

public class Global {
	private static Global	instance;
	
	/// <summary>
	/// Created lazily on first access.
	/// </summary>
	public static Global Instance{
		get{
			if(instance == null){
				instance = new Global();
			}
			return instance;
		}
	}
	
	private GameType	cGameType;
	public GameType gameType{
		get{
			return cGameType;
		}set{
			cGameType = value;
		}
	}
	
	private int	cEnvironmentType;
	public int environmentType{
		get{
			return cEnvironmentType;
		}set{
			cEnvironmentType = value;
		}
	}
	
	/// <summary>
	/// -1 marks the level as not yet calculated, so experience is read only once until a new value
	/// is assigned.
	/// </summary>
	private int cLevel = -1;
	public int userLevel{
		get{
			if(cLevel == -1){
				cLevel = Utility.CalculateLevelFromExp(UserPreferences.UserExp);
			}
			return cLevel;
		}set{
			cLevel = value;
		}
	}
	
	private LevelModel lvlData;
	public LevelModel curLevelData{
		get{
			// The cached data is refetched when the level no longer matches. For example, setting
			// userLevel after a level-up gives new data on the next read.
			if(lvlData == null || lvlData.level != userLevel){
				lvlData = Constants.GetLevelData(userLevel);
			}
			return lvlData;
		}
	}
}
