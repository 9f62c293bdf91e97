/*
 * High-score badge that flies from a given position to its anchor while spinning and growing, then
 * removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScore : MonoBehaviour {
	
	[SerializeField]
	private Image	highScoreImg;

	void Start () {
	
	}

	/// <summary>
	/// Over 0.5 s the image moves from pos to anchored zero, grows from zero scale to full size and
	/// turns -360 degrees. The whole object is destroyed 2.5 s after the call.
	/// </summary>
	public void showAt(Vector3 pos){
		highScoreImg.rectTransform.localScale = new Vector3(0, 0, 1.0f);
		highScoreImg.rectTransform.anchoredPosition3D = pos;

		LeanTween.move(highScoreImg.rectTransform, Vector3.zero, 0.5f);
		LeanTween.scale(highScoreImg.rectTransform, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutExpo);
		LeanTween.rotate (highScoreImg.rectTransform, -360f, 0.5f);

		Destroy (gameObject, 2.5f);

	}
}
