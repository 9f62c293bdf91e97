/*
 * Fades this object's Image between transparent and opaque, one step per physics tick. FadeIn and
 * FadeOut only set a direction flag, and FixedUpdate reads it. When alpha crosses a threshold it
 * is snapped to its end value and the optional fadeInOutInterface is told. A finished fade-out
 * also deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour {
	
	[SerializeField]
	private float					fadingSpeed				= 2f;
	private Image					bgImg; 
	public FadeInOutInterface		fadeInOutInterface;
	
	private bool					fadeIn;
	private bool					fadeOut;
	
	
	/// <summary>
	/// Looks up the Image once and caches it in bgImg. The fade steps then read bgImg directly.
	/// </summary>
	private Image bgImage{
		get {
			if(bgImg == null){
				bgImg = gameObject.GetComponent<Image>();
			}
			return bgImg;
		}
	}
	
	void Start () {
	
	}
	
	/// <summary>
	/// FadeIn and FadeOut each clear the other flag, so at most one branch is active at a time.
	/// </summary>
	void FixedUpdate(){
		if(fadeOut){
			fadeToClear();
		}
		else if(fadeIn){
			fadeToBlack();
		}
	}

	void fadeToClear(){
		bgImage.color = new Color(bgImg.color.r, bgImg.color.g, bgImg.color.b, bgImg.color.a - (Time.deltaTime * fadingSpeed));
		
		// Stops at 0.05 instead of waiting for exact zero. With fadingSpeed 2 and a 0.02 s step,
		// alpha drops 0.04 per tick, so it may never land exactly on zero.
		if (bgImage.color.a <= 0.05f) {
			fadeOut = false;
			bgImage.color = new Color(bgImg.color.r, bgImg.color.g, bgImg.color.b, 0f);
			gameObject.SetActive(false);
			if(fadeInOutInterface != null){
				fadeInOutInterface.FadeInOutDidFadeOut();
			}
		}
	}
	
	void fadeToBlack(){
		bgImage.color = new Color(bgImg.color.r, bgImg.color.g, bgImg.color.b, bgImg.color.a + (Time.deltaTime * fadingSpeed));
		
		// Mirrors the fade-out threshold: 0.95 is snapped up to fully opaque.
		if (bgImage.color.a >= 0.95f) {
			fadeIn = false;
			bgImage.color = new Color(bgImg.color.r, bgImg.color.g, bgImg.color.b, 1f);
			if(fadeInOutInterface != null){
				fadeInOutInterface.FadeInOutDidFadeIn();
			}
		}
	}
	
	/// <summary>
	/// Reactivates the object first, because a finished fade-out left it inactive and FixedUpdate
	/// would not run. Alpha restarts at 0.
	/// </summary>
	public void FadeIn(){
		gameObject.SetActive(true);

		bgImage.color = new Color(bgImg.color.r, bgImg.color.g, bgImg.color.b, 0f);
		fadeOut = false;
		fadeIn  = true;
	}
	
	/// <summary>
	/// Starts from the current alpha, so it can reverse a fade-in part way through.
	/// </summary>
	public void FadeOut(){
		fadeOut = true;
		fadeIn  = false;
	}
}
