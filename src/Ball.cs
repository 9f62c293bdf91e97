using UnityEngine;

/// <summary>
/// One throw: flies at the hoop pushed by the wind, tells its delegate of rim, floor and net contacts,
/// and ends three seconds after the throw.
/// </summary>
public class Ball : MonoBehaviour {
	
	[SerializeField]
	private GameObject				fire;
	
	[SerializeField]
	private float					throwPower		= 10f;
	
	public BallInterface			ballDelegate;
	
	private bool					isThrown;
	private Vector3					windForce;
	private int						hitOnHoopCount;
	private int						hitOnFloorCount;
	private bool					hasPot;
	
	public int HitOnHoopCount{
		get{
			return hitOnHoopCount;
		}
	}
	
	public bool HasPot{
		get{
			return hasPot;
		}
	}
	
	/// <summary>
	/// Aims at the target, bent and lengthened by the swipe. False when the ball was already thrown.
	/// </summary>
	public bool throwBall(Vector3 direction, Vector3 windForce, Vector3 target){
		if(isThrown)
			return false;
		isThrown		= true;
		this.windForce	= windForce;
		GetComponent<Rigidbody>().velocity = target - transform.position + direction * throwPower;
		Invoke("endThrowing", 3f);
		return true;
	}
	
	void FixedUpdate () {
		if(isThrown){
			GetComponent<Rigidbody>().AddForce(windForce);
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Hoop"){
			hitOnHoopCount++;
			ballDelegate.ballDidHitHoop(this);
		}else if(collision.gameObject.tag == "Floor"){
			hitOnFloorCount++;
			ballDelegate.ballDidHitFloor(this, hitOnFloorCount);
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Net" && !hasPot){
			hasPot = true;
			ballDelegate.ballDidPot(this);
		}
	}
	
	void endThrowing(){
		ballDelegate.ballDidEndThrowing(this);
		destroyBall();
	}
	
	public void MakeFireOnBall(){
		fire.SetActive(true);
	}
	
	public void destroyBall(){
		Destroy(gameObject);
	}
}
