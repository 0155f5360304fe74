using UnityEngine;
using System.Collections;

public class ManiobraEvasivaBigBoss1 : MonoBehaviour {

	public Boundary boundary;
	public float tiempo;
	public float tilt;
	public string iTweenLoop = "pingPong";//LoopType
	public float delayLoop = 1f;
	private Rigidbody rb;//rigidbody
	public Transform[] paths = new Transform[8];//array de las posiciones 
	// Use this for initialization
	void Awake () {
		rb = GetComponent<Rigidbody>();
	}
	
	/// <summary>
	/// The boss eases in toward x = 0, z = 4 over 10 seconds. At 5 seconds the looping path starts,
	/// after a further delayLoop. The default "pingPong" runs it back and forth.
	/// </summary>
	IEnumerator Start () {
		iTween.MoveTo(gameObject, iTween.Hash("time", 10f, "z", 4f, "x",0f, "easeType", "easeOutExpo"));
		yield return new WaitForSeconds(5);
		iTween.MoveTo(gameObject, iTween.Hash("time", tiempo,"delay",delayLoop, "easeType", "linear","path", paths, "loopType", iTweenLoop));

	}

	void OnDrawGizmos(){//dibuja las lineas en consola
		iTween.DrawPath(paths);
	}
	

	/// <summary>
	/// Keeps the boss inside boundary with y at 0, whatever iTween sets.
	/// </summary>
	void FixedUpdate(){//archivo de MovimientoEvasivo todo bastante parecido
		rb.position = new Vector3
			(
				Mathf.Clamp(rb.position.x, boundary.xMin, boundary.xMax), 
				0.0f, 
				Mathf.Clamp(rb.position.z, boundary.zMin, boundary.zMax)
				);           
		rb.rotation = Quaternion.Euler (0.0f, 0.0f, rb.velocity.x * -tilt);
	}
}
