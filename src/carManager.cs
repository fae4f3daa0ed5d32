using UnityEngine;

/// <summary>
/// Hands out the player car and switches the rear-view camera.
/// </summary>
public class carManager : MonoBehaviour {

	public static carManager instance;
	[HideInInspector]
	public GameObject backCamera;
	GameObject player;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The gameplay car that is active; when none is, the one given last (car 0 at first).
	/// </summary>
	public GameObject getPlayer()
	{
		GameObject[] cars = UI_Manager.instance.totalCarsGamePlay;
		for (int i = 0; i < cars.Length; i++) 
		{
			if (cars [i].activeInHierarchy) 
			{
				player = cars [i];
				return player;
			}
		}
		if (!player)
			player = cars [0];
		return player;
	}

	public void showBackCamera()
	{
		backCamera.SetActive (true);
	}
	public void hideBackCamera()
	{
		backCamera.SetActive (false);
	}
	public bool isActiveBackCamera()
	{
		return backCamera.activeSelf;
	}
}
