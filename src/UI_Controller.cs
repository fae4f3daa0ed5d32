/*
 * Drives the in-game HUD: it maps the gear slider to park, reverse, neutral and forward on
 * RCCCarControllerV2, switches the matching gas or reverse button and the back camera, and
 * highlights the chosen gear label. It also cycles through the cameras found under the player
 * car's Camera's child, and moves the tutorial forward through GameManager's static flags when the
 * player changes camera or parks. The camera list is rebuilt from carManager's current player
 * before each use, while the chosen camera index is static.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_Controller : MonoBehaviour {

	[HideInInspector]
	public Slider 			gareSlider;
	[HideInInspector]
	public GameObject 		gasButton;
	[HideInInspector]
	public GameObject 		reverseButton;
	GameObject player;
	[HideInInspector]
	public GameObject[] 	gearText;
	public static UI_Controller instance;
	GameObject[] carCameras;
	int totalCamera;
	/// <summary>
	/// Static, so the chosen camera survives scene reloads and enableLastCarCamera can restore it.
	/// </summary>
	static int cameraShowIndex = 0;
	[HideInInspector]
	public Text info_message_Text;


	void Awake()
	{
		instance = this;
	}
	void Start () 
	{
		transform.FindChild("HUD").gameObject.SetActive(false);

	}
	/// <summary>
	/// Reads the cameras from the current player on each call, so the list follows a car swap; the
	/// order is the child order under Camera's.
	/// </summary>
	public void playerCameraSet()
	{
		player = carManager.instance.getPlayer ();
		// set car's cameras
		totalCamera = player.transform.FindChild("Camera's").childCount;
		carCameras = new GameObject[totalCamera];
		for (int i = 0; i < totalCamera; i++) 
		{
			carCameras[i] = player.transform.FindChild ("Camera's").GetChild (i).gameObject;
		}
	}

	/// <summary>
	/// Snaps the slider to the nearest whole gear: 3.5 and up is 4 (parking), 2.5 up to 3.5 is
	/// reverse, 1.5 up to 2.5 is neutral and anything lower is 1 (forward). A release at 2.7
	/// becomes 3.
	/// </summary>
	public void gareChangeSlider()
	{
		if (gareSlider.value >= 3.5f) 
		{
			gareSlider.value = 4;
			gasButton.SetActive (true);
			reverseButton.SetActive (false);
			RCCCarControllerV2.instance.SetParking();
			carManager.instance.hideBackCamera ();

			// The last tutorial step finishes only when parking is possible; it then saves the
			// tutorial as done and destroys the tutorial objects.
			if (PlayerPrefs.GetInt ("tutorial") == 0 && GameManager.tut_3_done == false) {
				if(FinishManager.posibleParking)
				{
					GameManager.instance.disable_tut_3 ();
					GameManager.tut_3_done = true;
					PlayerPrefs.SetInt ("tutorial", 1);
					GameManager.instance.destroy_tutorials ();
				}
			}

		}
		else if (gareSlider.value >= 2.5f) 
		{
			gareSlider.value = 3;
			// The pedal button stays non-interactable until the coroutine re-enables it 0.1 s
			// after the gear change, together with control of the car.
			reverseButton.GetComponent<Button>().interactable=false;
			reverseButton.SetActive (true);
			gasButton.SetActive (false);
			carManager.instance.showBackCamera ();

			RCCCarControllerV2.instance.pedalInputZero ();
			RCCCarControllerV2.instance.SetReverseGare();
			StartCoroutine (enableReverse(0.1f));
		}
		else if (gareSlider.value >= 1.5f) 
		{
			gareSlider.value = 2;
			gasButton.SetActive (true);
			carManager.instance.hideBackCamera ();
			reverseButton.SetActive (false);
			RCCCarControllerV2.instance.SetNutral ();
		} 
		else 
		{
			gareSlider.value = 1;
			gasButton.GetComponent<Button>().interactable=false;
			gasButton.SetActive (true);
			reverseButton.SetActive (false);
			carManager.instance.hideBackCamera ();

			RCCCarControllerV2.instance.pedalInputZero ();
			RCCCarControllerV2.instance.SetForwareGare();
			StartCoroutine (enableGas(0.1f));
		}
		// Slider values 1 to 4 map to gear label indices 0 to 3.
		setGearColor (gareSlider.value - 1);
	}

	IEnumerator enableGas(float time)
	{
		yield return new WaitForSeconds (time);
		gasButton.GetComponent<Button>().interactable=true;
		RCCCarControllerV2.instance.canControlTrue (0f);
	
	}
	IEnumerator enableReverse(float time)
	{
		yield return new WaitForSeconds (time);
		reverseButton.GetComponent<Button>().interactable=true;
		RCCCarControllerV2.instance.canControlTrue (0f);
	}

	public void setGearSliderValue(float gear)
	{
		gareSlider.value = gear;
	}

	/// <summary>
	/// Outlines only the label whose index equals the value exactly; any other value clears all
	/// outlines.
	/// </summary>
	public void setGearColor(float index)
	{
		for (int i = 0; i < gearText.Length; i++) 
		{
			if (i == index) 
			{
				gearText [i].GetComponent<Outline> ().enabled = true;
			}
			else 
			{
				gearText [i].GetComponent<Outline> ().enabled = false;
			}
		}
	}

	public void changeCameraBtnClicked()
	{
		carCameras[cameraShowIndex].SetActive(false);
		// Wraps from the last camera back to the first; with three cameras the order is 0, 1, 2,
		// 0.
		if (cameraShowIndex == totalCamera - 1) 
		{
			cameraShowIndex = 0;
		}
		else 
		{
			cameraShowIndex++;
		}

		carCameras [cameraShowIndex].SetActive (true);


		if (PlayerPrefs.GetInt ("tutorial") == 0) {
			// Step two of the tutorial counts as done only once step one is done and step three is
			// not.
			if (GameManager.tut_1_done && !GameManager.tut_2_done && !GameManager.tut_3_done) {
				GameManager.instance.disable_tut_2 ();
				GameManager.tut_2_done = true;
			}
		}

		// An active back camera is hidden and shown again after the switch.
		if (carManager.instance.isActiveBackCamera ()) {
			carManager.instance.hideBackCamera ();
			carManager.instance.showBackCamera ();
		}
	}

	/// <summary>
	/// Collects the cameras, turns them all off, then shows camera 0 and starts the start-camera
	/// animation.
	/// </summary>
	public void setStartCameraRotationEnable()
	{
		playerCameraSet();
		disableAllCarCamera ();
		// when game start camera should be start camera
		cameraShowIndex = 0;
		carCameras [cameraShowIndex].SetActive (true);
		startCameraAnimatorManager.instance.EnableAnimator ();
	}

	public void disableAllCarCamera()
	{
		playerCameraSet();
		for (int i = 0; i < carCameras.Length; i++) 
		{
			carCameras [i].SetActive (false);
		}
	}
	public void enableLastCarCamera()
	{
		playerCameraSet();
		carCameras[cameraShowIndex].SetActive(true);
	}

	public void pauseBtnClicked()
	{
		transform.FindChild("HUD").gameObject.SetActive(false);
		UI_Manager.instance.pauseBtnClicked_gamePlay ();
	}

	public void showInfoMessageText(string msg)
	{
		info_message_Text.text = msg;
		info_message_Text.gameObject.SetActive (true);

	}
}
