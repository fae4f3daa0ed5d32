/*
 * Keeps the game's coin balance, car ownership, level unlock and first-play flags as static state,
 * and other classes reach it through instance. Purchases and rewards change that state, push the
 * coin total to UI_Manager and pass the balance or arrays to prefrences_Manager for saving. Awake
 * rebuilds the level and car arrays with defaults, so saved values have to be written in after it
 * through the ByPrefrences setters. It also shows the message and countdown objects, spawns the
 * coin effect over the player car and toggles three tutorial objects whose progress flags are
 * static.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	[HideInInspector]
	public GameObject coinSuccessPrefeb;
	/// <summary>
	/// Set in Awake to the most recently woken GameManager.
	/// </summary>
	public static GameManager instance;
	static bool isCoinEnable = false;



	public static int currentLevel;

	[HideInInspector]
	public Text msgNotification;
	[HideInInspector]
	public GameObject threeTwoOneGoObject;
	/// <summary>
	/// Static and never reset in Awake, so the balance outlives scene reloads while the arrays
	/// below are rebuilt.
	/// </summary>
	private static int coin;
	/// <summary>
	/// 1 means the car at that index is owned and 0 that it is not; the indices line up with
	/// carPrice.
	/// </summary>
	private static int[] CarStatus; 
	private static int[] levelStatus;
	/// <summary>
	/// 1 marks a level already completed or bought, so levelCompleteReward pays the smaller reward
	/// for it.
	/// </summary>
	private static int[] firstTimeLevelPlay;
	public static bool isGameFail;

	[HideInInspector]
	public GameObject tut_1;
	[HideInInspector]
	public GameObject tut_2;
	[HideInInspector]
	public GameObject tut_3;

	public static bool isTutorial;
	/// <summary>
	/// Price per car index; car 0 costs nothing and is owned by default from Awake.
	/// </summary>
	int [] carPrice = new int[] {0,5000,12000,15000,20000,25000,30000,35000};
	static bool isMsgShow;

	public static bool tut_1_done;
	public static bool tut_2_done;
	public static bool tut_3_done;


	/// <summary>
	/// Sets up twenty-five levels with only level 0 unlocked, and eight cars with only car 0 owned.
	/// </summary>
	void Awake()
	{
		instance = this;

		levelStatus = new int[25];
		levelStatus [0] = 1;

		firstTimeLevelPlay = new int[25];
		firstTimeLevelPlay [0] = 0;
		for (int i = 1; i < levelStatus.Length; i++) 
		{
			levelStatus [i] = 0;
			firstTimeLevelPlay [i] = 0;
		}
		CarStatus = new int[] {1,0,0,0,0,0,0,0 };
	}
	void Start()
	{
		// Pushes the static coin total to the UI once the scene's objects exist, and keeps the
		// screen from dimming.
		UI_Manager.instance.setCoinUpdateText (coin);
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 

	}




	public void coinInstantiate()
	{
		GameObject car = carManager.instance.getPlayer ();
		// The coin effect is spawned 2 units above the player car and parented to it, so it moves
		// with the car.
		GameObject coinSuccess = Instantiate (coinSuccessPrefeb, new Vector3(car.transform.position.x, car.transform.position.y + 2f, car.transform.position.z), car.transform.rotation);
		coinSuccess.transform.parent = car.transform;

	}
	public void coinInstantaitedDelete()
	{
		// Instantiate names copies after the prefab with a (Clone) suffix, so this finds one such
		// copy in the scene and destroys it.
		Destroy (GameObject.Find (coinSuccessPrefeb.name+"(Clone)"));
	}


	/// <summary>
	/// Colours other than red, green or white leave the text's previous colour in place.
	/// </summary>
	public void showMsgNotification(string msg, Msgcolor showcolor)
	{
		if (showcolor == Msgcolor.red) 
		{
			msgNotification.color = Color.red;
		} 
		else if (showcolor == Msgcolor.green) 
		{
			msgNotification.color = Color.green;
		}
		else if (showcolor == Msgcolor.white) 
		{
			msgNotification.color = Color.white;
		}

		msgNotification.text = msg;
		msgNotification.gameObject.SetActive (true);
	}

	public void enable321goObj()
	{
		if (threeTwoOneGoObject) 
		{
			threeTwoOneGoObject.SetActive (true);
		}
		// Native ads are destroyed whether or not the countdown object is assigned.
		AdsManager.Instance.nativeDestroyAll ();
	}

	/// <summary>
	/// Sets the balance and the UI without writing back to prefrences_Manager, unlike coinAdd and
	/// setCoin.
	/// </summary>
	public void setCoin_byPrefrences(int totalCoin)
	{
		coin = totalCoin;
		UI_Manager.instance.setCoinUpdateText (coin);

	}
	public int getCoin()
	{
		return coin;
	}
	/// <summary>
	/// Each change is shown on the UI and saved at once.
	/// </summary>
	public void coinAdd(int addCoin)
	{
		coin = coin + addCoin;
		UI_Manager.instance.setCoinUpdateText (coin);
		prefrences_Manager.instance.setCoin (coin);
	}
	void setCoin(int coinSet)
	{
		coin = coinSet;
		UI_Manager.instance.setCoinUpdateText (coin);
		prefrences_Manager.instance.setCoin (coin);
	}
	bool purchasePossible(int noOfCoins)
	{
		if (coin >= noOfCoins) {
			return true;
		} else
			return false;
	}
	/// <summary>
	/// Returns false and changes nothing when the balance is short; with 3000 coins a cost of 5000
	/// fails, while a cost of 3000 succeeds and leaves 0.
	/// </summary>
	public bool coinSubtract(int subtractCoin)
	{
		if (getCoin() >= subtractCoin) 
		{
			setCoin (coin - subtractCoin);
			UI_Manager.instance.setCoinUpdateText (coin);
			prefrences_Manager.instance.setCoin (coin);
			return true;
		}
		return false;
	}

	public int getCarStatus(int index)
	{
		return CarStatus [index];
	}
	public int getLevelStatus(int index)
	{
		return levelStatus [index];
	}

	public int getCarPrice(int index)
	{
		return carPrice[index];
	}

	/// <summary>
	/// The price comes from the caller rather than from carPrice; the car is marked owned and the
	/// cars and balance are saved only when the balance covers it.
	/// </summary>
	public bool purchaseCar(int index , int payCoins)
	{
		if (purchasePossible(payCoins)) 
		{
			coinSubtract(payCoins);
			CarStatus [index] = 1;
			prefrences_Manager.instance.setCarValues (CarStatus);
			prefrences_Manager.instance.setCoin (coin);
			return true;
		}

		return false;
	}

	public bool purchaseAllCars( int payCoins )
	{
		if (purchasePossible (payCoins)) 
		{
			coinSubtract (payCoins);

			// set status for cars
			for (int i = 0; i < CarStatus.Length; i++) {
				CarStatus [i] = 1;
			}
			prefrences_Manager.instance.setCarValues (CarStatus);
			prefrences_Manager.instance.setCoin (coin);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only charges the coins and saves the balance; levelStatus is not changed here.
	/// </summary>
	public bool purchaseLevel( int unlockLevelLength ,int payCoins)
	{
		if (purchasePossible (payCoins)) 
		{
			coinSubtract (payCoins);
			prefrences_Manager.instance.setCoin (coin);
			return true;
		}
		return false;

	}

	public void setLevelUnlock(int level)
	{
		levelStatus [level] = 1;
		prefrences_Manager.instance.setUnlockLevel (levelStatus);
	}


	public void setCarStatusByPrefrences(int index,int value)
	{
		CarStatus [index] = value;
	}
	/// <summary>
	/// A locked level (0) clears the first-play flag of the level before it, while an unlocked one
	/// sets its own flag.
	/// </summary>
	public void setLevelStatusByPrefrences(int index, int value)
	{
		levelStatus [index] = value;
		if (value == 0) {
			firstTimeLevelPlay [index-1] = value;
		} else {
			firstTimeLevelPlay [index] = value;
		}
	}

	/// <summary>
	/// Pays the amount out in steps, each after a short wait, adding 2 per step below 500 and 10
	/// from 500 up, with a coin sound each time; 300 gives 150 steps of 2 and 1000 gives 100 steps
	/// of 10. WaitForSeconds resumes on a later frame, so at most one step runs per frame.
	/// </summary>
	public IEnumerator addCoinIEnumerator( int noOfCoin)
	{
		if (noOfCoin < 500) 
		{
			for (int i = 0; i < noOfCoin / 2; i++) 
			{
				yield return new WaitForSeconds (0.005f);
				coinAdd (2);
				sound_Manager.instance.coinSound_play ();
			}
		} 
		else 
		{
			for (int i = 0; i < noOfCoin / 10; i++) 
			{
				yield return new WaitForSeconds (0.005f);
				coinAdd (10);
				sound_Manager.instance.coinSound_play ();
			}
		}
	}
	/// <summary>
	/// Has to go through StartCoroutine, because calling addCoinIEnumerator directly only creates
	/// the iterator and adds nothing.
	/// </summary>
	public void callIEnumeratorForCoinsADD(int noOfCoin)
	{
		StartCoroutine (addCoinIEnumerator (noOfCoin));
	}






	/// <summary>
	/// Uses the static currentLevel as the index; the first completion pays 1000 and any later one
	/// 200, and both mark the level as played.
	/// </summary>
	public int levelCompleteReward()
	{
		if (firstTimeLevelPlay [currentLevel] == 0) 
		{
			firstTimeLevelPlay [currentLevel] = 1;
			return 1000;
		} 
		else 
		{
			firstTimeLevelPlay [currentLevel] = 1;
			return 200;
		}

	}








	public void setGameFail(bool Failstatus)
	{
		isGameFail = Failstatus;
	}

	public bool getGameFail()
	{
		return isGameFail;
	}

	/// <summary>
	/// This method and the purchased_ and purchase_ methods after it grant content without checking
	/// or spending coins.
	/// </summary>
	public void purchased_pouch()
	{
		coinAdd (10000);
	}
	public void purchased_crate()
	{
		coinAdd (20000);
	}
	public void purchased_removeAds()
	{
		prefrences_Manager.instance.setRemoveAds_Purchased ();
	}
	public void purchased_allCars()
	{
		for (int i = 0; i < CarStatus.Length; i++) 
		{
				CarStatus [i] = 1;
		}
		prefrences_Manager.instance.setCarValues (CarStatus);
	}
	/// <summary>
	/// Covers indices 0 to 9; the next method covers 10 to 24, which together fill the 25-entry
	/// arrays.
	/// </summary>
	public void purchased_1to10Levels()
	{
		for (int i = 0; i < 10; i++) 
		{
			levelStatus [i] = 1;
			firstTimeLevelPlay [i] = 1;
		}
		prefrences_Manager.instance.setUnlockLevel (levelStatus);
	}
	public void purchased_11to25Levels()
	{
		for (int i = 10; i < 25; i++) 
		{
			levelStatus [i] = 1;
			firstTimeLevelPlay [i] = 1;
		}
		prefrences_Manager.instance.setUnlockLevel (levelStatus);
	}
	public void purchase_allLevels()
	{
		for (int i = 0; i < levelStatus.Length; i++) 
		{
			levelStatus [i] = 1;
			firstTimeLevelPlay [i] = 1;
		}
		prefrences_Manager.instance.setUnlockLevel (levelStatus);
	}
	/// <summary>
	/// Removes ads, unlocks every level and marks every car owned, saving each part.
	/// </summary>
	public void purchase_wholeGames()
	{

		prefrences_Manager.instance.setRemoveAds_Purchased ();


		for (int i = 0; i < levelStatus.Length; i++) 
		{
			levelStatus [i] = 1;
			firstTimeLevelPlay [i] = 1;
		}
		prefrences_Manager.instance.setUnlockLevel (levelStatus);

		for (int i = 0; i < CarStatus.Length; i++) 
		{
			CarStatus [i] = 1;
		}
		prefrences_Manager.instance.setCarValues (CarStatus);
	}

	/// <summary>
	/// Each of these marks one fixed car index owned and saves the car array.
	/// </summary>
	public void purchase_car_1()
	{
		CarStatus [1] = 1;
		prefrences_Manager.instance.setCarValues (CarStatus);
	}
	public void purchase_car_2()
	{
		CarStatus [2] = 1;
		prefrences_Manager.instance.setCarValues (CarStatus);
	}
	public void purchase_car_3()
	{
		CarStatus [3] = 1;
		prefrences_Manager.instance.setCarValues (CarStatus);
	}
	public void purchase_car_4()
	{
		CarStatus [4] = 1;
		prefrences_Manager.instance.setCarValues (CarStatus);
	}
	public void purchase_car_5()
	{
		CarStatus [5] = 1;
		prefrences_Manager.instance.setCarValues (CarStatus);
	}
	public void purchase_car_6()
	{
		CarStatus [6] = 1;
		prefrences_Manager.instance.setCarValues (CarStatus);
	}
	public void purchase_car_7()
	{
		CarStatus [7] = 1;
		prefrences_Manager.instance.setCarValues (CarStatus);
	}

	/// <summary>
	/// The if checks also skip objects already destroyed by destroy_tutorials, since Unity treats a
	/// destroyed object as false.
	/// </summary>
	void  enable_tut_1()
	{
		if (tut_1)
			tut_1.SetActive (true);
	}
	public void  enable_tut_2()
	{
		if (tut_2)
		{
			tut_2.SetActive (true);
		}
	}
	public void  enable_tut_3()
	{
		if (tut_3)
		{
			tut_3.SetActive (true);
		}
	}

	public void disable_tut_1()
	{
		if (tut_1)
			tut_1.SetActive (false);
	}
	public void disable_tut_2()
	{
		if (tut_2)
		{
			tut_2.SetActive (false);
		}
	}
	public void disable_tut_3()
	{
		if (tut_3)
		{
			tut_3.SetActive (false);
		}
	}


	void destroy_tut_1()
	{
		if (tut_1)
			Destroy (tut_1);
	}
	void destroy_tut_2()
	{
		if (tut_2)
		{
			Destroy (tut_2);
		}
	}
	void destroy_tut_3()
	{
		if (tut_3)
		{
			Destroy (tut_3);
		}
	}

	/// <summary>
	/// Starts the tutorial over: all flags are cleared and all three objects hidden, then only the
	/// first is shown.
	/// </summary>
	public void show_Tutorial_1()
	{
		tutorial_reset ();
		enable_tut_1 ();
	}

	public void tutorial_reset()
	{
		tut_1_done = false;
		tut_2_done = false;
		tut_3_done = false;
		disable_tut_1 ();
		disable_tut_2 ();
		disable_tut_3 ();
	}
		
	/// <summary>
	/// After this the tutorial objects are gone, and the enable and disable methods do nothing.
	/// </summary>
	public void destroy_tutorials()
	{
		destroy_tut_1 ();
		destroy_tut_2 ();
		destroy_tut_3 ();
	}


}
