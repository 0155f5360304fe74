/// <summary>
/// Static lives counter that persists across scene loads, starting at DefaultLives.
/// </summary>
public class ManejadorStatic{

	public const int DefaultLives=5;
	static int livesPlayer = DefaultLives;

	public static int LivesPlayer{
		get{return livesPlayer;}
		set{ livesPlayer = value;}
	}




}
