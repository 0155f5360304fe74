/*
 * Keeps a persistent high-score table in a binary file. Cargar reads the file, or creates it
 * seeded with defaults. Guardar adds the current Nombre and PuntuacionMaxima, sorts best first and
 * trims the list to limitScores. Escribir and Leer define the file format.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public static class ScoreManager {

	public const string nombreDefault = "Unknown";
	public static int limitScores = 15;

	static int puntuacionMaxima = 0;
	static string nombre = nombreDefault;
	/// <summary>
	/// This path is built once, when the class is first initialized, under Unity's persistent data
	/// folder.
	/// </summary>
	static string rutaArchivo = Application.persistentDataPath + "/puntuacion.dat";

	public static int PuntuacionMaxima
	{
		get
		{
			return puntuacionMaxima;
		}
		set
		{
			puntuacionMaxima=value;
		}
	}

	public static string Nombre
	{
		get
		{
			return nombre;
		}
		set
		{
			nombre=value;
		}
	}

	public static  void Guardar()
	{
		Debug.Log ("Guardar");
		FileStream stream;

		// The table is read before File.Create because creating the file truncates it, and the old
		// entries would be lost.
		List<Puntuaciones> puntuaciones = Cargar ();

		stream = File.Create (rutaArchivo);

		puntuaciones.Add (new Puntuaciones (nombre,puntuacionMaxima));
		// Puntuaciones sorts the highest score first, so the removed range holds the lowest; with
		// 15 stored entries plus the new one, the lowest sixteenth entry is dropped.
		puntuaciones.Sort ();
		puntuaciones.RemoveRange (limitScores, puntuaciones.Count - limitScores);

		Escribir (stream, puntuaciones);
	
		stream.Close ();
	}

	private static List<Puntuaciones> CrearDefaultPuntuaciones()
	{
		Debug.Log ("CrearPuntuaciones");
		List<Puntuaciones> puntuaciones = new List<Puntuaciones> ();
		// With limitScores at 15, the defaults run 100, 200 and so on up to 1500; after sorting,
		// 1500 comes first.
		int puntuacion = 100;
		for(int i=0;i<limitScores;i++)
		{
			puntuaciones.Add(new Puntuaciones("Galaxy Wars",puntuacion));
			puntuacion+=100;
		}

		puntuaciones.Sort ();

		return puntuaciones;
	}

	public static List<Puntuaciones> Cargar()
	{
		Debug.Log ("Cargar");
		FileStream stream;
		List<Puntuaciones> puntuaciones = new List<Puntuaciones> ();


		if (File.Exists (rutaArchivo)) {
			Debug.Log ("Cargar: existe archivo");
			stream = File.Open (rutaArchivo, FileMode.Open);
			puntuaciones = Leer (stream);
			foreach(Puntuaciones p in puntuaciones)
			{
				Debug.Log("nombre : " + p.nombre + ", puntuacion : "+p.puntuacion);
			}
		} else {
			Debug.Log("Cargar: no existe archivo");
			stream = File.Create (rutaArchivo);
			puntuaciones=CrearDefaultPuntuaciones();

			Escribir (stream, puntuaciones);

		}

		stream.Close ();
		return puntuaciones;

	}

	private static void Escribir(Stream stream, List<Puntuaciones> puntuaciones)
	{
		BinaryWriter writer = new BinaryWriter (stream);
		// The layout is an Int32 count, then for each entry a length-prefixed string and an Int32
		// score.
		writer.Write (puntuaciones.Count);
		foreach(Puntuaciones p in puntuaciones)
		{
			writer.Write (p.nombre ?? string.Empty);
			writer.Write (p.puntuacion);
		}
		writer.Flush ();
	}

	private static List<Puntuaciones> Leer(Stream stream)
	{
		List<Puntuaciones> puntuaciones = new List<Puntuaciones> ();
		try
		{
			BinaryReader reader = new BinaryReader (stream);
			int cantidad = reader.ReadInt32 ();
			for(int i=0;i<cantidad;i++)
			{
				string nombreLeido = reader.ReadString ();
				int puntuacionLeida = reader.ReadInt32 ();
				puntuaciones.Add (new Puntuaciones (nombreLeido, puntuacionLeida));
			}
		}
		catch (System.Exception)
		{
			// Any read failure, such as a truncated file, returns the defaults in memory only; the
			// file itself is not rewritten here.
			return CrearDefaultPuntuaciones ();
		}
		return puntuaciones;
	}
}
