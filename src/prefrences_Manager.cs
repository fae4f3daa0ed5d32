using UnityEngine;

/// <summary>
/// Saves coins, cars, levels and the remove-ads purchase, and puts them back in Start, after
/// GameManager's Awake has rebuilt its arrays.
/// </summary>
public class prefrences_Manager : MonoBehaviour {

	public static prefrences_Manager instance;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		GameManager.instance.setCoin_byPrefrences (PlayerPrefs.GetInt ("coin"));
		// Index 0 of each stays as GameManager's Awake sets it. Levels go up in order, because a
		// locked level clears the first-play flag of the one before.
		for (int i = 1; i < 8; i++) 
		{
			GameManager.instance.setCarStatusByPrefrences (i, PlayerPrefs.GetInt ("car" + i));
		}
		for (int i = 1; i < 25; i++) 
		{
			GameManager.instance.setLevelStatusByPrefrences (i, PlayerPrefs.GetInt ("level" + i));
		}
	}

	public void setCoin(int coin)
	{
		PlayerPrefs.SetInt ("coin", coin);
	}
	public void setCarValues(int[] carStatus)
	{
		for (int i = 0; i < carStatus.Length; i++) 
		{
			PlayerPrefs.SetInt ("car" + i, carStatus [i]);
		}
	}
	public void setUnlockLevel(int[] levelStatus)
	{
		for (int i = 0; i < levelStatus.Length; i++) 
		{
			PlayerPrefs.SetInt ("level" + i, levelStatus [i]);
		}
	}
	public void setRemoveAds_Purchased()
	{
		PlayerPrefs.SetInt ("removeAds", 1);
	}
}
