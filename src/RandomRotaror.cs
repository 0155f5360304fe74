/*
 * Gives the Rigidbody one random spin at start: a unit-sphere point scaled by tumble.
 */
using UnityEngine;
	
	public class RandomRotaror : MonoBehaviour {
	
		public float tumble;
		private Rigidbody rigidBody;
	
		// Use this for initialization
		void Start () {
			rigidBody = GetComponent<Rigidbody>();
			
			Vector3 random = Random.insideUnitSphere;
			rigidBody.angularVelocity = random * tumble;
		}
	}
