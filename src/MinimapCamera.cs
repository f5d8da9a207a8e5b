/*
 * After movement each frame, centers the camera above the player at its own height, looking down
 * and turned with the player's heading.
 */
using UnityEngine;

public class MinimapCamera : MonoBehaviour
{
	public Transform player;
	
	void LateUpdate()
	{
		Vector3 newPosition = player.position;
		newPosition.y = transform.position.y;
		transform.position = newPosition;
		transform.rotation = Quaternion.Euler(90f, player.eulerAngles.y, 0f);
	}
}
