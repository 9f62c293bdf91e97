/*
 * Pops this object in from zero scale to 3x while it rises 10 units over 0.3 s, then destroys it
 * after 2 s.
 */
using UnityEngine;

public class FlawlessShot : MonoBehaviour {
	
	void Start () {
		setupAnimation();
	}

	void setupAnimation(){
		gameObject.transform.localScale = new Vector3(0f,0f,1.0f);
		gameObject.transform.position   = new Vector3(0f,36.36f,126.08f);
		
		LeanTween.scale(gameObject,new Vector3(3f,3f,3f), 0.3f);
		LeanTween.move(gameObject, new Vector3(0f,46.36f,126.08f), 0.3f);
		
		// The timed destroy runs independently of the 0.3 s tweens, so the message stays visible
		// for the remaining time.
		Destroy (gameObject, 2f);
	}
}
