/*
 * Spawns a player shot, with its sound, while the touch fire button allows it, at most once per
 * fireRate seconds.
 */
using UnityEngine;

	public class PlayerWeaponController : MonoBehaviour {
	
		public SimpleTouchAreaButton fireButton;
		public float fireRate;
		public GameObject shot;
		public Transform shotSpawn;
	
		float nextFire;
		
		AudioSource audioDisparo;

		// Use this for initialization
		void Start () {
			audioDisparo = GetComponent<AudioSource>();
		}
	
		// Update is called once per frame
		void Update () 
		{
			if (fireButton.CanFire() && Time.time > nextFire) 
			{
				// The next shot waits fireRate seconds: firing at time 10.0 with fireRate 0.25
				// blocks further shots until after 10.25.
				nextFire = Time.time + fireRate;
				Instantiate (shot, shotSpawn.position, shotSpawn.rotation);
				audioDisparo.Play();
			}
		}
	}
