using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The round's score and high score. Arcade ends after three misses, Time Smash when its clock runs
/// out.
/// </summary>
public class ScorePanel : MonoBehaviour {
	
	[SerializeField]
	private Text					scoreTxt;
	
	[SerializeField]
	private Text					highScoreTxt;
	
	/// <summary>
	/// Misses left in Arcade, seconds left in Time Smash.
	/// </summary>
	[SerializeField]
	private Text					statusTxt;
	
	[SerializeField]
	private GameObject				highScorePrefb;
	
	[SerializeField]
	private int						maxMisses		= 3;
	
	[SerializeField]
	private float					roundTime		= 30f;
	
	public ScorePanelInterface		scorePanelDelegate;
	
	private int						score;
	private int						highScore;
	private int						misses;
	private float					timeLeft;
	private bool					hasToSubmitScore;
	private bool					isGameOver;
	
	public int Score{
		get{
			return score;
		}
	}
	
	public int HighScore{
		get{
			return highScore;
		}
	}
	
	public bool HasToSubmitScore{
		get{
			return hasToSubmitScore;
		}
	}
	
	public bool IsGameOver{
		get{
			return isGameOver;
		}
	}
	
	bool isTimeSmash{
		get{
			return Global.Instance.gameType == GameType.Timesmash;
		}
	}
	
	public void Reset(){
		score				= 0;
		misses				= 0;
		timeLeft			= roundTime;
		hasToSubmitScore	= false;
		isGameOver			= false;
		highScore			= isTimeSmash ? UserPreferences.HighScoreTimeSmash : UserPreferences.HighScoreArcade;
		updateTexts();
	}
	
	void Update () {
		if(isTimeSmash && !isGameOver){
			timeLeft = Mathf.Max(timeLeft - Time.deltaTime, 0f);
			updateTexts();
			if(timeLeft == 0){
				gameOver();
			}
		}
	}
	
	/// <summary>
	/// The first time the score passes the stored high score, the score is flagged for submission and
	/// the high-score badge flies in.
	/// </summary>
	public void AddToScore(int points){
		score += points;
		if(score > highScore){
			highScore = score;
			if(!hasToSubmitScore){
				hasToSubmitScore = true;
				GameObject badge = Instantiate(highScorePrefb);
				badge.transform.SetParent(transform);
				badge.GetComponent<HighScore>().showAt(new Vector3(0f, -400f, 0f));
			}
		}
		updateTexts();
	}
	
	public void AddTime(float seconds){
		timeLeft += seconds;
		updateTexts();
	}
	
	public void BallDidNotPot(){
		misses++;
		updateTexts();
		if(!isTimeSmash && misses >= maxMisses){
			gameOver();
		}
	}
	
	void gameOver(){
		if(isGameOver)
			return;
		isGameOver = true;
		scorePanelDelegate.ScorePanelHasGameOver();
	}
	
	void updateTexts(){
		scoreTxt.text		= score.ToString();
		highScoreTxt.text	= highScore.ToString();
		statusTxt.text		= isTimeSmash ? timeLeft.ToString("0") : (maxMisses - misses).ToString();
	}
}
