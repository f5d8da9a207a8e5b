/*
 * Steers this object's NavMeshAgent toward an object tagged Enemy, and kills it through
 * vp_DamageHandler when it touches an Enemy trigger or after wait seconds.
 */
using UnityEngine;
using System.Collections;

public class LookForZombie : MonoBehaviour {

	public float wait;
	private int count;

	// Use this for initialization
	void Start () {
		StartCoroutine(WaitForBlast());
	}

	IEnumerator WaitForBlast() {
		yield return new WaitForSeconds(wait);
		gameObject.GetComponent<vp_DamageHandler>().Die();
	}
	
	// Update is called once per frame
	void Update () {
		count++;

		// The target is looked up again only every fifth frame.
		if(count % 5 == 0) {
			if(GameObject.FindGameObjectWithTag("Enemy") != null)
				gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(GameObject.FindGameObjectWithTag("Enemy").transform.position);
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Enemy") {
			gameObject.GetComponent<vp_DamageHandler>().Die ();
		}
	}
}
