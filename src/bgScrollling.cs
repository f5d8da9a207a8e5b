/*
 * Scrolls the material's main texture sideways over time, and starts the particle systems named
 * collision and partical1 at sorting order 50.
 */
using UnityEngine;

public class bgScrollling : MonoBehaviour {

	public float speed;

	Vector2 savedOffset;
	
	// Use this for initialization
	void Start () {
		savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset ("_MainTex");

		GameObject.Find("collision").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 50;
		GameObject.Find("collision").GetComponent<ParticleSystem>().Play();

		GameObject.Find("partical1").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 50;
		GameObject.Find("partical1").GetComponent<ParticleSystem>().Play();
	}

	// Update is called once per frame
	void Update () {
		// Wraps into 0 to 1; e.g. speed 0.25 at 6 seconds gives 1.5, so 0.5.
		float x = Mathf.Repeat (Time.time * speed, 1);
		Debug.Log("X1 :" + x);
		Vector2 offset = new Vector2 (x, 0);

		GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", offset);
	}

	/// <summary>
	/// Edits to sharedMaterial reach every renderer using it, so the offset saved at Start is put
	/// back.
	/// </summary>
	void OnDisable() {
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", savedOffset);
	}
}
