/// <summary>
/// The player's settings.
/// </summary>
public class BaseProfile {
	public float soundVolume = 1;
	public float musicVolume = 1;
}
