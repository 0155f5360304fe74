using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerHealthManager : MonoBehaviour {

	public int startingHealth =100;
	public int currentHealth;
	public Slider healthSlider;
	public GameManager gameController;
	public GameObject playerExplosion;

	//Parpadeo
	private Renderer render;

	private MeshCollider col;

	private GameObject engines_player;

	private Vector3 posicionInicial;

	private PlayerWeaponController weaponPlayer;

	private bool isDead;
	
	private bool damaged;

	public bool Damaged
	{
		get
		{
			return damaged;
		}
		set
		{
			this.damaged=value;
		}
	}

	// Use this for initialization
	void Awake () {
		render = gameObject.GetComponent<Renderer>();
		col = gameObject.GetComponent<MeshCollider>();
		posicionInicial = transform.position;
		Transform comp = transform.Find ("engines_player");
		weaponPlayer = this.gameObject.GetComponent<PlayerWeaponController> ();
		engines_player = comp.gameObject;

		currentHealth = startingHealth;


	}

	public void TakeDamage(int amount) 
	{
		if (!damaged) {
			damaged=true;
			currentHealth -= amount;
			healthSlider.value = currentHealth;

			// If the player has lost all it's health and the death flag hasn't been set yet...
			if (currentHealth <= 0 && !isDead) {
				// ... it should die.
				Death ();
			} else {
				// Blink while the player is briefly invulnerable.
				StartCoroutine (Blink ());
			}
		}
	}

	IEnumerator Blink()
	{
		//Desactivado el componente de control de Disparo
		col.enabled = false;
		weaponPlayer.enabled=false;

		int intentos = 20;

		while (intentos > 0) 
		{
			render.enabled = !render.enabled;
			engines_player.SetActive(render.enabled);
			yield return new WaitForSeconds (.1f);
			intentos--;
		}

		//Activado el componente de control de disparo

		col.enabled = true;
		damaged = false;
		weaponPlayer.enabled = true;
	}
	
	// Otras funciones

	void Death()
	{
		//Comprobar si tenemos mas lives, para no hacer el Game Over

		if (gameController.LivesPlayer > 1) {
			isDead=false;
			gameController.LivesPlayer--;
			gameObject.SetActive(false);
			Instantiate (playerExplosion, transform.position, transform.rotation);
			Invoke("Reiniciar",1f);
		} else {
			gameController.LivesPlayer--;
			gameController.GameOver();
			isDead = true;
			Destroy(gameObject);
		}
	}

	void Reiniciar()
	{
		gameObject.SetActive (true);
		currentHealth = startingHealth;
		healthSlider.value = currentHealth;
		transform.position = posicionInicial;
		gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
    
		StartCoroutine (Blink ());
	}
}
