using UnityEngine;

/// <summary>
/// triggerAvailable says whether the level's checkpoints may fire; UI_Manager sets and clears it.
/// </summary>
public class CheckPoint_Trigger : MonoBehaviour {

	public static bool triggerAvailable;
}
