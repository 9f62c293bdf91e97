using UnityEngine;

/// <summary>
/// Holds the main camera, puts it back where it started, and shakes this rig under it.
/// </summary>
public class CameraController : MonoBehaviour {
	
	[SerializeField]
	private Camera				mainCamera;
	
	[SerializeField]
	private float				shakeAmount		= 0.5f;
	
	[SerializeField]
	private float				shakeDuration	= 0.3f;
	
	private Vector3				initPosition;
	private Quaternion			initRotation;
	private Vector3				restPosition;
	private float				shakeTimeLeft;
	
	public Camera MainCamera{
		get{
			return mainCamera;
		}
	}
	
	/// <summary>
	/// Setting it to true shakes the rig for shakeDuration, after which it settles where it was.
	/// </summary>
	public bool Shaking{
		get{
			return shakeTimeLeft > 0;
		}set{
			shakeTimeLeft = value ? shakeDuration : 0f;
		}
	}
	
	void Start () {
		initPosition	= mainCamera.transform.position;
		initRotation	= mainCamera.transform.rotation;
		restPosition	= transform.localPosition;
	}
	
	void Update () {
		if(shakeTimeLeft <= 0)
			return;
		shakeTimeLeft -= Time.deltaTime;
		Vector3 offset = Vector3.zero;
		if(shakeTimeLeft > 0){
			offset = new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
		}
		transform.localPosition = restPosition + offset;
	}
	
	public void ResetCamera(bool animated){
		if(animated){
			LeanTween.move(mainCamera.gameObject, initPosition, 0.5f);
			LeanTween.rotateX(mainCamera.gameObject, initRotation.eulerAngles.x, 0.5f);
		}else{
			mainCamera.transform.position = initPosition;
			mainCamera.transform.rotation = initRotation;
		}
	}
}
