using UnityEngine;

public class PointsScript : MonoBehaviour {

	public tk2dTextMesh point_text;
	private int points;

	// Use this for initialization
	void Start () {
		point_text = point_text.GetComponent<tk2dTextMesh>();

		// GetInt gives 0 for a missing key, so this only ever writes 0.
		if(PlayerPrefs.GetInt("Points") == 0) PlayerPrefs.SetInt("Points", 0);
	}
	
	// Update is called once per frame
	void Update () {
		// Read from prefs every frame.
		point_text.text = " : " + PlayerPrefs.GetInt("Points").ToString();
	}
}
