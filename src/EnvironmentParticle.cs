using UnityEngine;

/// <summary>
/// The weather effects of a court, turned to follow the wind of each ball.
/// </summary>
public abstract class EnvironmentParticle : MonoBehaviour {
	public abstract void updateWindDirection(float windStrenth);
}
