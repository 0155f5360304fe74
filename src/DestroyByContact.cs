using UnityEngine;

/// <summary>
/// On enemies, meteors and enemy bolts: a player's bolt destroys both and scores scoreValue; the
/// player takes damage and the object is destroyed.
/// </summary>
public class DestroyByContact : MonoBehaviour {

	public int scoreValue;
	public int damage;

	private GameManager gameController;

	void Start (){
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Bolt"){
			Destroy(other.gameObject);
			Destroy(gameObject);
			gameController.AddScore(scoreValue);
		}
		else if(other.tag == "Player"){
			other.GetComponent<PlayerHealthManager>().TakeDamage(damage);
			Destroy(gameObject);
		}
	}
}
