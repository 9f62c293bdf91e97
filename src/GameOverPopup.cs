/*
 * Game-over popup that shows the final score and the high score in two text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPopup : Popup {
	
	[SerializeField]
	private Text		scoreTxt;
	
	[SerializeField]
	private Text		highScoreTxt;
	
	/// <summary>
	/// Opens the popup through the base Show, then fills the texts.
	/// </summary>
	public void Show(int score,int highScore){
		base.Show(false);
		scoreTxt.text	= score.ToString();
		highScoreTxt.text = highScore.ToString();
	}
}
