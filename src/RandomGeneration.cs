/*
 * Once at Start, spawns a random prefab from zombies at a random spawn point, unrotated; both
 * arrays must be non-empty.
 */
using UnityEngine;
 
public class RandomGeneration : MonoBehaviour {

	public Transform[] spawn_pos;
	public GameObject[] zombies;

	// Use this for initialization
	void Start () {
		spawn_zombies();
	}
 
	void spawn_zombies() {
		Instantiate(zombies[Random.Range(0, zombies.Length)], spawn_pos[Random.Range(0, spawn_pos.Length)].transform.position, Quaternion.identity); 
	}
}
