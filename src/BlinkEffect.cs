using UnityEngine;
using System.Collections;

public class BlinkEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(blinkEffect());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hidden, then shown, each for a random 0–1 s. It then restarts itself for the object's
	/// lifetime.
	/// </summary>
	IEnumerator blinkEffect() {
		//RGBA
		GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 0);

		yield return new WaitForSeconds(Random.Range(0.0f, 1.0f));

		//RGBA
		GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 1);

		yield return new WaitForSeconds(Random.Range(0.0f, 1.0f));

		StartCoroutine(blinkEffect());
	}
}
