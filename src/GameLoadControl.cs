/// <summary>
/// One lazily created shared instance, so a scene name set here outlives scene loads.
/// </summary>
public class GameLoadControl
{
	private static GameLoadControl instance;

	public string cenaToLoad;	// scene that Scena_load loads

	public static GameLoadControl GetInstance()
	{
		if (instance == null)
			instance = new GameLoadControl();
		return instance;
	}
}
