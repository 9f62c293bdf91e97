/*
 * Hoop message that pops from zero scale back to its authored scale while rising 10 units over 0.3
 * s, then destroys itself after 2 s.
 */
using UnityEngine;

public class HoopMsg : MonoBehaviour {

	private Vector3 initScale;

	void Start () {
		// The prefab's scale is captured before it is zeroed, so the tween grows back to the
		// authored size.
		initScale 			  = gameObject.transform.localScale;
		setupAnimation();
	}

	void setupAnimation(){
		gameObject.transform.localScale = new Vector3(0f,0f,1.0f);
		gameObject.transform.position   = new Vector3(0f,43.36f,126.08f);

		LeanTween.scale(gameObject,initScale, 0.3f);
		LeanTween.move(gameObject, new Vector3(0f,53.36f,126.08f), 0.3f);

		Destroy (gameObject, 2f);
	}
}
