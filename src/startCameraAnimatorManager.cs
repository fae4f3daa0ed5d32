using UnityEngine;

/// <summary>
/// Plays the start camera's intro when a level is loaded.
/// </summary>
public class startCameraAnimatorManager : MonoBehaviour {

	public static startCameraAnimatorManager instance;

	void Awake()
	{
		instance = this;
	}

	public void EnableAnimator()
	{
		GetComponent<Animator> ().enabled = true;
	}
}
