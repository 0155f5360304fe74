/*
 * Fires shots on a timer without any input, playing the attached AudioSource each time.
 */
using UnityEngine;

	
	public class WeaponController : MonoBehaviour {
	
		public GameObject shot;
		public Transform shotSpawn;
		public float fireRate = 1.5f;
		public float delay = 1.5f;
	
		// Use this for initialization
		void Start () {
			// The first shot comes after a random 1 to 2.5 seconds, then one every fireRate
			// seconds.
			InvokeRepeating("Fire",Random.Range(1.0f,2.5f),fireRate);
		}
	
		void Fire()
		{
			Instantiate (shot, shotSpawn.position, shotSpawn.rotation);
			GetComponent<AudioSource>().Play ();
		}
	}
