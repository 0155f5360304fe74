/// <summary>
/// Holds a serializable name and score pair whose ordering puts higher scores first.
/// </summary>
[System.Serializable]
public class Puntuaciones : System.IComparable<Puntuaciones>
{
	public int puntuacion;
	public string nombre;

	public Puntuaciones(string nombre,int puntuacion)
	{
		this.puntuacion = puntuacion;
		this.nombre = nombre;
	}

	public int CompareTo(Puntuaciones otraPuntuacion)
	{
		// The order is reversed: 500 compared with 300 returns -1, so 500 sorts earlier.
		if (this.puntuacion > otraPuntuacion.puntuacion) {
			return -1;
		}else if(this.puntuacion < otraPuntuacion.puntuacion){
			return 1;
		}
		return 0;
	}
}
