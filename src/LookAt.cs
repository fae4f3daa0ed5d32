/*
 * Orbits this object around the player car at 20 degrees per second while facing it, holds it at
 * height 8.15, and fetches the player again whenever the current one is inactive.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {

	private GameObject player;
	void Start()
	{
		player = carManager.instance.getPlayer ();
	}
	void Update () {
		if (!player.activeInHierarchy) 
		{
			player = carManager.instance.getPlayer ();
		}
		transform.LookAt(player.transform);
		transform.RotateAround (player.transform.position, Vector3.up, 20 * Time.deltaTime);
		transform.position = new Vector3 (transform.position.x, 8.15f, transform.position.z);
	}
}
