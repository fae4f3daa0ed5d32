using UnityEngine;

/// <summary>
/// Watches the player car's wheels: posibleParking holds while all of them stand inside the current
/// level's parking area, and parking there with the gear at P completes the level, once per load.
/// </summary>
public class FinishManager : MonoBehaviour {

	public static FinishManager instance;
	public static bool posibleParking;
	WheelCollider[] wheels;
	bool levelCompleted;

	void Awake()
	{
		instance = this;
	}

	public void setWheelColliderForPlayer()
	{
		wheels = carManager.instance.getPlayer ().GetComponentsInChildren<WheelCollider> ();
		posibleParking = false;
		levelCompleted = false;
	}

	void Update()
	{
		if (wheels == null)
			return;

		Bounds parkingArea = UI_Manager.instance.endingPoint [GameManager.currentLevel].GetComponent<BoxCollider> ().bounds;
		posibleParking = true;
		for (int i = 0; i < wheels.Length; i++) 
		{
			if (!parkingArea.Contains (wheels [i].transform.position))
				posibleParking = false;
		}

		if (posibleParking && !levelCompleted && UI_Controller.instance.gareSlider.value == 4) 
		{
			levelCompleted = true;
			UI_Manager.instance.complete_show ();
		}
	}
}
