/*
 * Per-level data: the experience at this level and the experience needed for the next one,
 * promotion content, and the wind bounds that the gameplay uses to widen the wind with each
 * consecutive pot.
 */
using UnityEngine;

public class LevelModel {
	
	public int		level;
	public float	exp;
	public float	expToNext;
	public float	expDiff;

	public string	promotionVideo	= "SyrarexQuickster Lugano.mp4";
	public string	promotionLink	= "http://www.tissotwatches.example/watches";
	public string 	watchName		= "Syrarex VX";
	public string	watchSNumber	= "T36131672";
	
	/// <summary>
	/// Start, cap and per-pot growth of the random wind range.
	/// </summary>
	public float	windMinRange	= 0.1f;
	public float	windMaxRange	= 1f;
	public float	windDelta		= 0.05f;

	public LevelModel(int level, float exp, float expToNext){
		this.level		= level;
		this.exp		= exp;
		this.expToNext	= expToNext;
		// The experience needed to reach the next level. For example, exp 100 and expToNext 250
		// give 150.
		this.expDiff	= expToNext - exp;
	}
}
