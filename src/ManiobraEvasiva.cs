/*
 * Enemy movement. The ship flies forward until tiempo seconds pass, then stops forward motion and
 * alternates between holding still and drifting toward the other side of x = 0. It stays clamped
 * to the boundary and tilts with its sideways speed. When two Enemy-tagged objects touch, it
 * disables itself and hands over to EvasiveManeuver.
 */
using UnityEngine;
using System.Collections;

public class ManiobraEvasiva : MonoBehaviour {
	
	public Boundary boundary;
	public float tilt;
	public float dodge;    
	public float smoothing;
	public Vector2 startWait;
	public Vector2 maneuverTime;
	public Vector2 maneuverWait;
	
	private float currentSpeed;
	private float targetManeuver;
	private Rigidbody rb;
	public float speed;
	public float tiempo;
	
	
	
	
	void Awake(){
		rb = GetComponent<Rigidbody>();
	}
	
	void Start (){
		rb.velocity = transform.forward* speed;
		currentSpeed = rb.velocity.z;
		StartCoroutine(Evade());
	}
	
	IEnumerator Evade(){
		yield return new WaitForSeconds(tiempo);
		while(true){
			
			currentSpeed = 0;
			targetManeuver = 0;
			yield return new WaitForSeconds(Random.Range(maneuverTime.x,maneuverTime.y));
			
			// The sign of x sets the push: a ship at x = 3 with dodge 6 gets a target between -6
			// and -2.
			targetManeuver = Random.Range(2,dodge) * -Mathf.Sign(transform.position.x);
			yield return new WaitForSeconds(Random.Range(maneuverWait.x,maneuverWait.y));
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(tag == "Enemy" && other.tag == "Enemy"){
			rb.isKinematic =false;
			enabled =false;
			GetComponent<EvasiveManeuver>().enabled =true;
		}
		else{
			return;
		}
		
	}
	
	void FixedUpdate(){//archivo de MovimientoEvasivo todo bastante parecido
		// Velocity x eases toward the target by at most smoothing * deltaTime per step; z comes
		// from currentSpeed.
		float newManeuver = Mathf.MoveTowards(rb.velocity.x, targetManeuver, smoothing * Time.deltaTime);
		rb.velocity = new Vector3(newManeuver, 0.0f, currentSpeed);
		rb.position = new Vector3
			(
				Mathf.Clamp(rb.position.x, boundary.xMin, boundary.xMax),
				0.0f,
				Mathf.Clamp(rb.position.z, boundary.zMin, boundary.zMax)
				);           
		rb.rotation = Quaternion.Euler (0.0f, 0.0f, rb.velocity.x * -tilt);
	}
}
