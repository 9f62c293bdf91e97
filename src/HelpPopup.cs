/*
 * Tutorial overlay with an arrow showing the wind direction and a hand that rocks back and forth.
 * Show always restarts the animation, and Hide cancels it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPopup : MonoBehaviour {
	
	[SerializeField]
	private Image		directionArrowImage;
	
	[SerializeField]
	private Image		handImage;
	
	private int			handAnimId;
	
	private Quaternion  initRotation;
	
	
	void Start () {
		// The starting rotation is captured before the first animation, so every restart begins
		// from the same pose.
		initRotation = handImage.rectTransform.rotation;
		Hide();
	}
	
	
	public void Show(float windStrenth) {
		// Hiding first cancels any running hand tween, so repeated calls do not stack animations.
		Hide();
		gameObject.SetActive(true);
		// Zero or positive wind points the arrow one way, and negative wind mirrors it.
		directionArrowImage.rectTransform.localScale = new Vector3(windStrenth>0?1:-1, 1f, 1f);
		startHandAnimation ();
	}
	
	public void Hide() {
		if(gameObject.activeSelf)
		{
			stopHandAnimation ();
			gameObject.SetActive(false);
		}
	}
	
	void startHandAnimation(){
		handImage.rectTransform.rotation = initRotation;
		// The hand swings 60 degrees and back every second, repeating. The id is kept so the tween
		// can be cancelled.
		handAnimId = LeanTween.rotate(handImage.rectTransform, 60f, 1f).setLoopPingPong().uniqueId;
	}
	void stopHandAnimation(){
		LeanTween.cancel(handAnimId);
	}
}
