/*
 * Level-up popup that shows the reached level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpPopup : Popup {

	[SerializeField]
	private		Text	levelTxt;

	private LevelModel levelData;
	
	/// <summary>
	/// Left empty, so only the overload that takes level data opens this popup.
	/// </summary>
	public override void Show(){
	}

	public void Show(LevelModel lvlData){
		base.Show (false);
		levelData = lvlData;
		levelTxt.text = lvlData.level.ToString();
	}

	/// <summary>
	/// Left empty.
	/// </summary>
	protected override void DidHide(){

	}
}
