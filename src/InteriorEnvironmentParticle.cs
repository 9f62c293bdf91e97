/*
 * Shows rain on the left for zero or positive wind and on the right for negative wind.
 */
using UnityEngine;

public class InteriorEnvironmentParticle : EnvironmentParticle {
	[SerializeField]
	GameObject 	leftRainParticle;
	
	[SerializeField]
	GameObject 	rightRainParticle;
	
	public override void updateWindDirection(float windStrenth){
		if (windStrenth >= 0) {
			leftRainParticle.SetActive (true);
			rightRainParticle.SetActive (false);
		} else {
			leftRainParticle.SetActive (false);
			rightRainParticle.SetActive (true);
		}
	}
}
