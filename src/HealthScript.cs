/*
 * Finds the scene's vp_FPPlayerDamageHandler at Start and offers reset_scale to restore normal
 * game speed; its trigger handlers do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class HealthScript : MonoBehaviour {

	// Health points
	protected vp_FPPlayerDamageHandler m_Player_health;
	private bool attack, decrement;
	private float damage = 0.5f; 

	// Use this for initialization
	void Start () {
		attack = decrement = false;
		m_Player_health = FindObjectOfType<vp_FPPlayerDamageHandler>();
	}

	void OnTriggerEnter(Collider other) {
	}

	void OnTriggerExit(Collider other) {
	}

	public void reset_scale() {
		Time.timeScale = 1;
	}
}
