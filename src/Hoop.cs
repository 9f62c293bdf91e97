/*
 * Hoop effects: the cloth net is attached to the current ball and pushed by the wind. Particle
 * effects and message prefabs are spawned on pots, flawless shots and three-pot combos, and a fire
 * effect is toggled on the ring.
 */
using UnityEngine;

public class Hoop : MonoBehaviour {
	
	[SerializeField]
	private Cloth								net;
	
	[SerializeField]
	private GameObject 							ballPotParticlePrefb;

	[SerializeField]
	private GameObject 							flowlessParticlePrefb;

	[SerializeField]
	private GameObject 							fireOnHoopParticlePrefb;

	[SerializeField]
	private GameObject 							flawlessPrefb;
	
	[SerializeField]
	private GameObject 							threeXComboPrefb;
	
	[SerializeField]
	private GameObject							hoopRing;

	[SerializeField]
	private Transform							tempFlawlessTransf;

	[SerializeField]
	private Transform 							tempHoopParticleTransf;
	
	[SerializeField]
	private Transform							tempHoopFireParticleTransf;
	
	bool isHoopOnFire = false;

	GameObject fireOnHoop;
	
	public bool IsHoopOnFire{
		get {
			return isHoopOnFire;
		}
		set {
			// Nothing happens unless the value changes.
			if (isHoopOnFire != value) {
				isHoopOnFire = value;
				
				// The fire effect is created once, on the first change, parented to the ring, and
				// then only toggled. If the first change is to false, it is created already
				// disabled.
				if(fireOnHoop == null){
					fireOnHoop = Instantiate (fireOnHoopParticlePrefb);
					fireOnHoop.transform.SetParent (hoopRing.transform);
					fireOnHoop.transform.position = tempHoopFireParticleTransf.position;
					fireOnHoop.transform.localRotation = tempHoopFireParticleTransf.rotation;
				}
				fireOnHoop.SetActive (isHoopOnFire);
			}
		}
	}

	void Start () {
	
	}
	
	public void AddCollider(GameObject gameObj, float windStrenth){
		ClothSphereColliderPair clothSpherePair = new ClothSphereColliderPair();
		clothSpherePair.first	= gameObj.GetComponent<SphereCollider>();
		// The collider array is replaced, so the net only reacts to the newest ball.
		net.sphereColliders = new ClothSphereColliderPair[] {clothSpherePair};
		// The net sways with twice the wind force, so a windForce.x of -14 gives -28.
		net.externalAcceleration = new Vector3(windStrenth * 2f, 0, 0);
	}
	
	public void HitFlawlessShot(){
		Instantiate (flawlessPrefb, tempFlawlessTransf.position, tempFlawlessTransf.rotation);
	}
	
	public void ThreeXCombo(){
		// Uses the same spawn point as the flawless message.
		Instantiate (threeXComboPrefb, tempFlawlessTransf.position, tempFlawlessTransf.rotation);
	}

	public void DidPotABall(){
		Instantiate (ballPotParticlePrefb, tempHoopParticleTransf.position, tempHoopParticleTransf.rotation);
	}
}
