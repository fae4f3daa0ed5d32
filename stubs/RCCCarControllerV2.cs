// Stand-in for the car-controller package, which can't be had here: the members the game calls. It keeps
// the gear, the pedal and whether the player may drive; the driving itself is not simulated.
using System.Collections;
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	/// <summary>The car enabled last: the one in play.</summary>
	public static RCCCarControllerV2 instance;
	public bool canControl = true;
	public bool reverseGear;
	public float gasInput;

	void OnEnable() => instance = this;

	public void SetForwareGare() => reverseGear = false;
	public void SetReverseGare() => reverseGear = true;
	public void SetNutral() => reverseGear = false;
	public void SetParking() => reverseGear = false;
	public void pedalInputZero() => gasInput = 0;
	public void canControlTrue(float time) => StartCoroutine(setControl(time, true));
	public void canControlFalse(float time) => StartCoroutine(setControl(time, false));

	IEnumerator setControl(float time, bool value)
	{
		yield return new WaitForSeconds(time);
		canControl = value;
	}
}
