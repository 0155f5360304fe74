using UnityEngine;

/// <summary>
/// Follows an iTween path. paths[0] is only the start position, and the remaining points form the
/// path.
/// </summary>
public class ManiobraEvasiva2 : MonoBehaviour {

	public Boundary boundary;
	public float tiempo;
	public float tilt;
	public string iTweenLoop = "none";//LoopType

	private Rigidbody rb;//rigidbody
	public Transform[] paths = new Transform[4];//array de las posiciones 
	/// <summary>
	/// Holds paths[1..3], so paths may have at most four entries or SetValue throws.
	/// </summary>
	private Transform[] pathsItem = new Transform[3];
	// Use this for initialization
	void Awake () {
		rb = GetComponent<Rigidbody>();
		// Runs in Awake so the start position is set before Start begins the tween.
		ObtenPosicionInicial();
	
	}

	void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("time", tiempo, "easeType", "linear","path", pathsItem, "loopType", iTweenLoop));
	}
	void OnDrawGizmos(){//dibuja las lineas en consola
		iTween.DrawPath(paths);
	}
	void ObtenPosicionInicial(){//le da al enemigo la posicion mediante iTween
		for(int x = 0; x<paths.Length; x++){
			if(x==0){
				transform.position = paths[x].position;
			}
			else{
				pathsItem.SetValue(paths[x], x-1);
			}
		}
	}
	
	/// <summary>
	/// When two enemies overlap, the tween stops and physics plus EvasiveManeuver take over.
	/// </summary>
	void OnTriggerEnter(Collider other){//detecta si se sobreponen 
		if(tag == "Enemy" && other.tag == "Enemy"){//dos enemigos
			GetComponent<iTween>().enabled = false;//desactivas el iTween de los enemigos
			
			rb.isKinematic =false;//seteas el rigid body en falso
			enabled =false;//as[as la propiedad de ManeuverEvasive
			GetComponent<EvasiveManeuver>().enabled =true;//y tb setas el enabled de EvasiveManeuver en true
		}
		else{
			return;//esto ya es por si acaso
		}
	}
	
	/// <summary>
	/// Movement comes from iTween, so this only clamps the position, keeps y at 0 and sets the
	/// roll.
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
