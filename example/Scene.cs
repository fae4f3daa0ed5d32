/*
 * Builds the game's objects in code and hands each script what the editor would: the managers, two
 * audio sources and four clips, the canvas and its menu panels, start, end, environment and
 * checkpoint objects for 25 levels, eight garage and eight gameplay cars, and the driving
 * controls. Build empties Host's objects and panels first, so a second call keeps none of the
 * first scene's objects. Panel records each menu panel in panels, which Program.Show reads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene, as the editor would save it: the objects that the game's scripts look up or are handed,
/// with their fields set. It is built under an inactive root and then switched on, so every Awake and
/// OnEnable runs before the first frame, as when Unity loads a scene.
/// </summary>
public static class Scene
{
	/// <summary>The panels that the screen lists when open.</summary>
	public static readonly List<GameObject> panels = new List<GameObject>();

	/// <summary>
	/// The object is parented first and placed after, because the position setter converts to the
	/// parent's frame, so x, y and z are world coordinates. A parent is required; only the root is
	/// made directly.
	/// </summary>
	static GameObject Make(string name, GameObject parent, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		Text t = Make(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static void Build()
	{
		Host.Clear();
		panels.Clear();
		// While the root is off, no object is active in the hierarchy, so Wake runs no Awake or
		// OnEnable against half-set fields until the root is switched on at the end.
		var root = new GameObject("Scene");
		root.SetActive(false);

		GameManager game = Make("GameManager", root).AddComponent<GameManager>();
		Make("Prefrences", root).AddComponent<prefrences_Manager>();
		Make("FinishManager", root).AddComponent<FinishManager>();
		Make("StartCameraAnimator", root).AddComponent<startCameraAnimatorManager>().gameObject.AddComponent<Animator>().enabled = false;
		GameObject cars = Make("CarManager", root);
		cars.AddComponent<carManager>().backCamera = Make("BackCamera", cars, false);

		sound_Manager sound = Make("SoundManager", root).AddComponent<sound_Manager>();
		sound.sound = Make("Sound", sound.gameObject).AddComponent<AudioSource>();
		sound.music = Make("Music", sound.gameObject).AddComponent<AudioSource>();
		sound.coinSound = new AudioClip { name = "Coin" };
		sound.startEnginSound = new AudioClip { name = "StartEngine" };
		sound.mainMenu_Music = new AudioClip { name = "MenuMusic" };
		sound.gamePlay_Music = new AudioClip { name = "GamePlayMusic" };

		GameObject canvas = Make("Canvas", root);
		UI_Manager ui = canvas.AddComponent<UI_Manager>();
		canvas.AddComponent<Canvas>();
		GameObject Panel(GameObject parent, string name, bool open = false)
		{
			GameObject p = Make(name, parent, open);
			panels.Add(p);
			return p;
		}
		ui.mainMenu_Panel = Panel(canvas, "MainMenu", true);
		ui.setting_Panel = Panel(canvas, "Settings");
		ui.garaj_Panel = Panel(canvas, "Garage");
		ui.level_Selection_Panel = Panel(canvas, "LevelSelect");
		ui.inApp_Panel = Panel(canvas, "InApp");
		ui.coinPurchase_Panel = Panel(canvas, "CoinPurchase");
		ui.credit = Panel(canvas, "Credit");
		ui.quit_Panel = Panel(canvas, "Quit");
		ui.startUp_Panel = Panel(canvas, "StartUp");
		ui.pause_Panel = Panel(canvas, "Pause");
		ui.fail_Panel = Panel(canvas, "Fail");
		ui.complete_Panel = Panel(canvas, "Complete");
		ui.loading_Panel = Panel(canvas, "Loading");
		ui.gamePlay_Canvas = Panel(root, "GamePlay");

		Make("EngineStart", ui.startUp_Panel).AddComponent<Animator>().enabled = false;
		Make("Title", ui.inApp_Panel);
		Make("Content", Make("List", ui.inApp_Panel)).AddComponent<RectTransform>();
		ui.sound_slider = Make("SoundSlider", ui.setting_Panel).AddComponent<Slider>();
		ui.music_slider = Make("MusicSlider", ui.setting_Panel).AddComponent<Slider>();
		ui.coinUpdateArr = new[] { Label("MenuCoins", ui.mainMenu_Panel), Label("GarageCoins", ui.garaj_Panel), Label("CompleteCoins", ui.complete_Panel) };
		ui.rewarded_status = Label("RewardedStatus", ui.coinPurchase_Panel);
		ui.loadingText = Label("LoadingText", ui.loading_Panel);
		ui.loadingSlider = Make("LoadingSlider", ui.loading_Panel).AddComponent<Slider>();
		ui.rateusUrl = "http://localhost/rate-us";
		// Every button but Level1 gets an active lock child, so at build only level 1 has its lock
		// hidden.
		ui.levelBtns = Enumerable.Range(1, 25).Select(n =>
		{
			Button b = Make("Level" + n, ui.level_Selection_Panel).AddComponent<Button>();
			Make("lock", b.gameObject, n > 1);
			return b;
		}).ToArray();

		ui.camera_UI_Render = Make("UICamera", root, false);
		ui.speed_Garaj_Slider = Make("SpeedSlider", ui.garaj_Panel).AddComponent<Slider>();
		ui.handling_Garaj_Slider = Make("HandlingSlider", ui.garaj_Panel).AddComponent<Slider>();
		ui.break_Garaj_Slider = Make("BrakeSlider", ui.garaj_Panel).AddComponent<Slider>();
		ui.slider_Speed = new[] { 40, 50, 55, 60, 70, 75, 85, 95 };
		ui.slider_handling = new[] { 50, 45, 60, 55, 65, 70, 75, 90 };
		ui.slider_break = new[] { 45, 50, 50, 65, 60, 75, 80, 90 };
		ui.carLockObj = Make("CarLock", ui.garaj_Panel, false);
		ui.carPrice = Label("CarPrice", ui.carLockObj);
		ui.totalCarsGaraj = Enumerable.Range(1, 8).Select(n => Make("GarageCar" + n, root, n == 1)).ToArray();
		// Car makes each gameplay car inactive, so carManager.getPlayer falls back to car 0 until
		// one is switched on.
		ui.totalCarsGamePlay = Enumerable.Range(1, 8).Select(n => Car("Car" + n, root)).ToArray();

		// Level L (index L-1) starts at x = 100·(L-1) and parks 30 ahead in a 6×8 area.
		ui.startingPoint = Enumerable.Range(0, 25).Select(i => Make("Start" + (i + 1), root, false, i * 100).transform).ToArray();
		ui.endingPoint = Enumerable.Range(0, 25).Select(i => Make("End" + (i + 1), root, false, i * 100, 0, 30).transform).ToArray();
		// A 6×4×8 box gives bounds with extents (3, 2, 4); for level 3, at x 200, the parking area
		// runs x 197 to 203, y -2 to 2 and z 26 to 34.
		foreach (Transform end in ui.endingPoint)
			end.gameObject.AddComponent<BoxCollider>().size = new Vector3(6, 4, 8);
		for (int i = 0; i < 25; i++)
			typeof(UI_Manager).GetField("Enviroment_L" + (i + 1)).SetValue(ui, new[] { Make("Environment" + (i + 1), root, false, i * 100) });
		// Range(5, 20) gives i = 5 to 24: only levels 6 to 25 get a checkpoint, from CheckPoint6
		// at x 500 to CheckPoint25 at x 2400.
		ui.CheckPoints = Enumerable.Range(5, 20).Select(i => Make("CheckPoint" + (i + 1), root, true, i * 100, 0, 15).transform).ToArray();

		GameObject hud = Make("UI_Controller", root);
		UI_Controller controller = hud.AddComponent<UI_Controller>();
		Make("HUD", hud);
		// FinishManager completes a parked level only when this value equals 4.
		controller.gareSlider = Make("GearSlider", ui.gamePlay_Canvas).AddComponent<Slider>();
		controller.gasButton = Make("Gas", ui.gamePlay_Canvas);
		controller.gasButton.AddComponent<Button>();
		controller.reverseButton = Make("Reverse", ui.gamePlay_Canvas, false);
		controller.reverseButton.AddComponent<Button>();
		controller.gearText = new[] { "D", "N", "R", "P" }.Select(g =>
		{
			Text t = Label("Gear" + g, ui.gamePlay_Canvas, g);
			t.gameObject.AddComponent<Outline>();
			return t.gameObject;
		}).ToArray();
		controller.info_message_Text = Label("InfoText", canvas, "", false);

		game.msgNotification = Label("MsgText", canvas, "", false);
		game.threeTwoOneGoObject = Label("321Go", ui.gamePlay_Canvas, "3-2-1-GO", false).gameObject;
		game.tut_1 = Label("Tutorial1", ui.gamePlay_Canvas, "Tutorial 1", false).gameObject;
		game.tut_2 = Label("Tutorial2", ui.gamePlay_Canvas, "Tutorial 2: change the camera", false).gameObject;
		game.tut_3 = Label("Tutorial3", ui.gamePlay_Canvas, "Tutorial 3: park and shift to P", false).gameObject;
		game.coinSuccessPrefeb = new GameObject("CoinSuccess");
		game.coinSuccessPrefeb.SetActive(false);

		// Switching the root on wakes the tree depth-first from GameManager: each behaviour gets
		// Awake and then OnEnable before the next wakes, inactive branches such as the cars stay
		// asleep, and Start waits for the first frame.
		root.SetActive(true);
	}

	/// <summary>A gameplay car: the controller, four wheels, its cameras and the orbit camera.</summary>
	static GameObject Car(string name, GameObject root)
	{
		GameObject car = Make(name, root, false);
		car.AddComponent<RCCCarControllerV2>();
		// With the car at (200, 0, 30) the wheels span x 199.2 to 200.8, y 0.3 and z 28.7 to 31.3,
		// all inside level 3's parking area.
		foreach (var (x, z) in new[] { (-0.8f, 1.3f), (0.8f, 1.3f), (-0.8f, -1.3f), (0.8f, -1.3f) })
			Make("Wheel", car, true, x, 0.3f, z).AddComponent<WheelCollider>();
		GameObject cameras = Make("Camera's", car);
		GameObject start = Make("StartCamera", cameras, true, 0, 1.3f, -4.8f);
		// Turning it 15 degrees about x tilts this camera, which sits behind and above the car,
		// down toward it.
		start.transform.rotation = Quaternion.Euler(15, 0, 0);
		start.AddComponent<MoveCamera>().target = car.transform;
		Make("FollowCamera", cameras, false, 0, 2, -10).AddComponent<SmoothFollow>();
		Make("CameraRotate", car, false, 0, 8.15f, -12).AddComponent<LookAt>();
		return car;
	}
}
