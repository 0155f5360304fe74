using UnityEngine;
using System;


/// <summary>
/// Limits in world x and z, shared by the player and the enemy movers.
/// </summary>
[System.Serializable]
public class Boundary{
	//estructura yq hace referencia a los limites por los que el PlayerShip puede moversei

	public float xMin, xMax, zMin, zMax;
}

/// <summary>
/// Moves the ship from tilt or the touch pad, keeps it inside boundary with y at 0, and rolls it by
/// its sideways speed.
/// </summary>
public class PlayerController : MonoBehaviour {
	///// REFERENCIAMOS /////
	public SimpleTouchPad touchPad;
	public float speed;//velocidad a la que se mueve la nave
	public float tilt;//inclinacion al desplazarse la nave
	public Boundary boundary;//creamos una variable de el tipo de estructura Boundary

	/////variables privadas/////
	private bool useAccelerometer;
	private Vector3 accelerationraw;
	private Vector3 acceleration;
	private Vector3 movement;
	//vector de 2 dimensiones para aplicarlo a los angulos x e y
	private Vector2 direction;
	private Rigidbody rigidBody;
	// Quaternion es equivalente a los vectores pero para angulos, con 3 dimensiones
	private Quaternion calibrationQuaternion;

	public bool UseAccelerometer {
		//Una variable get/set q nos saque del paso de accelerometro pasando por el subscript de preferencias
		get{return useAccelerometer;}
		// Switching to tilt recalibrates, so the way the device is held right now becomes neutral.
		set{ 
			useAccelerometer = value;
			//cada vez que se cambie el uso de touch por el accelerometro se calibra la posicion inical y actual
			CalibrateAccelerometer();}
	}

	void Start(){
		Debug.Log("Start PlayerController");
		rigidBody = GetComponent<Rigidbody>();
		// useAccelerometer is false unless the setter already ran, so calibration usually happens
		// through the setter.
		if(useAccelerometer){
			CalibrateAccelerometer();
		}
	}

	/// <summary>
	/// The snapshot rotation maps (0, 0, -1) onto the current reading. Its inverse brings that
	/// reading back to (0, 0, -1), so holding the device as at calibration gives x = y = 0 and no
	/// movement.
	/// </summary>
	void CalibrateAccelerometer(){//Esta funcion guarda la posicion inicial cuando comienza el juego/escenario
		// obtiene la direccion del acelerometro en el pasado cuadro, 
		Vector3 accelerationSnapshot = Input.acceleration;
		//FromToRotation nos devuelve un quaternion, lo arma con posicion inicial y posicion guardada
		Quaternion accelerationSnapshotSource = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
		calibrationQuaternion = Quaternion.Inverse(accelerationSnapshotSource);
		//nos daria la posicion inversa
	}
	//le pasas parametro de aceleracion y devuelve la aceleracion arreglada, ajustada a la calibracion
	private Vector3 FixAcceleration (Vector3 acceleration){
		//AKI VA LA CUENTA MULTIPLICANDO LA CALIBRACION POR EL UN VECTOR3 DE 3 DIMENSIONES
		//RESULTADO VARIABLE VECTOR 3
		Vector3 fixedAcceleration = calibrationQuaternion * acceleration;
		return fixedAcceleration;
	}//Esta funcion Fix la posicion en base al offset que te da el giro del aparato

	void FixedUpdate(){//actualiza e intercepta los fixeds frame data fata in sinscronization with physics
		//Aqui estaría el use/disabled Accelerometer
		if(useAccelerometer){//en caso de estar seleccionado el uso del accelerometro
			accelerationraw = Input.acceleration;//posición detectada en base a física
			acceleration = FixAcceleration(accelerationraw);//se aplica la fix acceleration a la aceleracion anterior
			// Device x and y drive world x and z.
			movement = new Vector3(acceleration.x, 0.0f, acceleration.y);//movimiento desplazado horizontalmente
			//lo que va a mover vertical y horizontal va a ser lo que active dentro de este if (device orientation)
			//le estas pasando los dos argumentos de x-y dentro del z de movement
			//lo multiplico abajo el por speed para que se desplace a la velocidad puesta en inspector.
			rigidBody.velocity = movement * speed * 3.0f;
		}
		else{
			//si NO esta seleccionado el uso del device orientation, lo que va a mover horizontal y vertical es el touchpad
			direction = touchPad.GetDirection();
			// The pad's vector length scales the speed, as with tilt.
			movement = new Vector3(direction.x, 0.0f, direction.y);
			rigidBody.velocity = movement * speed;
		}
		//Con estos Vector3.Clamp conseguimos que el jugador no se salga de el mundo/escenario/domino
		rigidBody.position = new Vector3 
			(
				Mathf.Clamp(rigidBody.position.x, boundary.xMin, boundary.xMax), 
				0.0f, 
				Mathf.Clamp(rigidBody.position.z, boundary.zMin, boundary.zMax)
				);           
		// Clamping comes after the velocity is set, so the ship can push against the edge but
		// never leaves it.
		rigidBody.rotation = Quaternion.Euler (0.0f, 0.0f, rigidBody.velocity.x * -tilt);
	}
}
