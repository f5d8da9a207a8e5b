/// <summary>
/// One lazily created instance, shared by every scene, holding the mobile flag and the first-run
/// flag.
/// </summary>
public class GameManager {

	private static GameManager instance = null;

	public static GameManager Instance {
		get {
			if(instance == null) instance = new GameManager();
			return instance;
		}
	}

	public bool crossplatform_mobile;
	// True on a fresh start.
	public bool first_time = true;
}
