using UnityEngine;

public class Mover : MonoBehaviour {

	public float speed;
	Rigidbody rb;
	/// <summary>
	/// GameManager enables this on the player at stage end. Start then runs and sends the ship
	/// along its forward axis.
	/// </summary>
	void Start () {
		rb = GetComponent <Rigidbody>();
		rb.velocity = transform.forward * speed;
	}
	void OnTriggerEnter(Collider other){
		// Two overlapping enemies drift left at x = -1 while keeping their y and z speed.
		if(tag == "Enemy" && other.tag == "Enemy"){
			rb.velocity= new Vector3 (-1,rb.velocity.y,rb.velocity.z);//velocidad en principio con una negativa en x para que se desplace a la izquierda
			
		}
		else{
			return;
		}
	}
}
