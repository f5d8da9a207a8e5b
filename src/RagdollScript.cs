using UnityEngine;

public class RagdollScript : MonoBehaviour {

	public GameObject player;

	// Use this for initialization
	void Start () {
		DisableRagdoll(false);
	}

	/// <summary>
	/// Joints are destroyed before Rigidbodies because a CharacterJoint requires a Rigidbody on its
	/// object.
	/// </summary>
	void DisableRagdoll(bool active) {
		Component[] a = player.GetComponentsInChildren(typeof(CharacterJoint));
	
		foreach (CharacterJoint s in a) {
			Destroy(s);
		}
		
		Component[] b = player.GetComponentsInChildren(typeof(Rigidbody));
		
		foreach (Rigidbody s in b) {
			Destroy(s);
		}
		
		Component[] c = player.GetComponentsInChildren(typeof(Collider));
		
		foreach (Collider s in c) {
		}
	}
}
