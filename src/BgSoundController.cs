/*
 * Keeps one instance alive across scene loads; any later copy destroys its own GameObject.
 */
using UnityEngine;

public class BgSoundController : MonoBehaviour {

	private static BgSoundController instance = null;

	public static BgSoundController Instance {
		get {
			return instance;
		}
	}

	// Use this for initialization
	void Awake () {
		if (instance != null && instance != this) { 
			Destroy(this.gameObject); 
			return; 
		} else { 
			instance = this; 
		} 
		DontDestroyOnLoad(this.gameObject); 
	}
}
