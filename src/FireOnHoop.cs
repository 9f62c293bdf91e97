/*
 * Moves a fire particle in a circle of radius 4.6 in its parent's local x-z plane. The angle
 * advances 5 radians per second, starting from -1.
 */
using UnityEngine;

public class FireOnHoop : MonoBehaviour {
	
	[SerializeField]
	private GameObject firePartile;
	
	private float radius = 4.6f;
	
	float CurrAngle {
		get{
			return currAngle;
		}
		// The setter is the only place the particle is moved, so the angle must change through
		// CurrAngle and not through the field.
		set{
			currAngle = value;
			Vector3 tmpPos = firePartile.transform.localPosition;
			tmpPos.x = radius * Mathf.Cos(currAngle);
			tmpPos.z = radius * Mathf.Sin(currAngle);

			firePartile.transform.localPosition = tmpPos;
		}
	}
	float currAngle = -1f;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		CurrAngle += Time.deltaTime * 5f;
	}
}
