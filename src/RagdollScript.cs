/*
 * At Start, destroys every CharacterJoint and Rigidbody on the player and its children, so none of
 * them simulate physics as a ragdoll.
 */
using UnityEngine;

public class RagdollScript : MonoBehaviour {

	public GameObject player;

	// Use this for initialization
	void Start () {
		DisableRagdoll(false);
	}

	void DisableRagdoll(bool active) {
		foreach (CharacterJoint joint in player.GetComponentsInChildren(typeof(CharacterJoint))) {
			Destroy(joint);
		}
		
		foreach (Rigidbody body in player.GetComponentsInChildren(typeof(Rigidbody))) {
			Destroy(body);
		}
		
		foreach (Collider collider in player.GetComponentsInChildren(typeof(Collider))) {
		}
	}
}
