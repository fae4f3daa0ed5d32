/*
 * Checks each player-facing job of the game end to end. Every test starts from the fresh state the
 * Play base builds: empty PlayerPrefs, car index and level zero, tutorial flags cleared, then
 * Program.Load. It then drives the game with text commands through Do and asserts on panels,
 * objects and saved values. Open() joins the names of the active panels with spaces, so several
 * open panels are checked in one string, and "" means none is open. Timed steps use "wait", and
 * Program.Load is called again mid-test to check what a restart reads back from PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of shared/JOBS.md, in its order.</summary>
public class Jobs : Play
{
	[Fact]
	public void Start_puts_back_saved_progress_and_opens_the_menu()
	{
		// Saved values are written before Program.Load so start-up has to read them back: with
		// coin 750 every coin label must show "750", and car 3 and level 2 come back unlocked.
		PlayerPrefs.SetInt("coin", 750);
		PlayerPrefs.SetInt("car3", 1);
		PlayerPrefs.SetInt("level2", 1);
		// The sound volume is set directly on sound_Manager and the slider is expected to take
		// that value, while the music slider just mirrors whatever musicVol holds.
		sound_Manager.soundVol = 0.4f;
		Program.Load();
		Assert.All(ui.coinUpdateArr, t => Assert.Equal("750", t.text));
		Assert.Equal(1, game.getCarStatus(3));
		Assert.Equal(1, game.getLevelStatus(2));
		Assert.Equal(0.4f, ui.sound_slider.value);
		Assert.Equal(sound_Manager.musicVol, ui.music_slider.value);
		Assert.Equal("MainMenu", Open());
		Assert.Equal("MenuMusic", sound_Manager.instance.music.clip.name);
		Assert.True(sound_Manager.instance.music.isPlaying);
	}

	[Fact]
	public void Start_up_panel_starts_the_engine()
	{
		// The engine button starts the Animator on the panel's first child and plays StartEngine
		// as a one-shot.
		Do("UI_Manager.showStartUpPanel", "UI_Manager.startEnginBtnClicked_startUp");
		Assert.True(ui.startUp_Panel.activeSelf);
		Assert.True(ui.startUp_Panel.transform.GetChild(0).GetComponent<Animator>().enabled);
		Assert.Equal("StartEngine", sound_Manager.instance.sound.lastOneShot.name);
	}

	[Fact]
	public void Menu_buttons_open_and_close_the_panels()
	{
		// The garage switches the canvas to ScreenSpaceCamera and settings switches it back to
		// ScreenSpaceOverlay, so the canvas is fetched once and checked after each.
		Canvas canvas = ui.GetComponent<Canvas>();
		Do("UI_Manager.garajBtnClicked_menu");
		Assert.Equal("MainMenu Garage", Open());
		Assert.Equal(RenderMode.ScreenSpaceCamera, canvas.renderMode);
		Do("UI_Manager.settingBtnClicked_menu");
		Assert.Equal("MainMenu Settings", Open());
		Assert.Equal(RenderMode.ScreenSpaceOverlay, canvas.renderMode);
		RectTransform list = ui.inApp_Panel.transform.GetChild(1).GetChild(0).GetComponent<RectTransform>();
		// The in-app list is first moved to y 500, so the -300 checked below proves that opening
		// the panel resets its position.
		list.anchoredPosition = new Vector2(0, 500);
		Do("UI_Manager.inAppBtnClicked_mainMenu");
		Assert.Equal("MainMenu InApp", Open());
		Assert.Equal(-300, list.anchoredPosition.y);
		Do("UI_Manager.playBtnClicked_menu");
		Assert.Equal("MainMenu LevelSelect", Open());
		// Overlay panels stack: quit, coin purchase and credit open together over the menu, and
		// Open lists them in Scene.panels order, not in click order.
		Do("UI_Manager.quit_show", "UI_Manager.buyCoinBtnClicked", "UI_Manager.creditBtnClicked_mainMenu");
		Assert.Equal("MainMenu CoinPurchase Credit Quit", Open());
		Do("UI_Manager.closeBtnClicked_coinPurchase", "UI_Manager.closeBtnClicked_credit", "UI_Manager.backBtnClicked_quit");
		Assert.Equal("MainMenu", Open());
		// Each open is paired with its back button; after all pairs only the menu is open and the
		// UI render camera is off again.
		Do("UI_Manager.garajBtnClicked_menu", "UI_Manager.backBtnckClicked_garaj", "UI_Manager.settingBtnClicked_menu", "UI_Manager.backBtnClicked_setting",
			"UI_Manager.playBtnClicked_menu", "UI_Manager.backBtnClicked_level", "UI_Manager.inAppBtnClicked_mainMenu", "UI_Manager.backBtnClicked_inAPP");
		Assert.Equal("MainMenu", Open());
		Assert.False(ui.camera_UI_Render.activeSelf);
	}

	[Fact]
	public void Escape_closes_one_panel_a_press()
	{
		// Escape closes one panel per press in a fixed order rather than last-opened first: with
		// garage, credit and coin purchase open, coin purchase goes first, then the garage, then
		// credit.
		Do("UI_Manager.garajBtnClicked_menu", "UI_Manager.creditBtnClicked_mainMenu", "UI_Manager.buyCoinBtnClicked", "key Escape");
		Assert.Equal("MainMenu Garage Credit", Open());
		Do("key Escape");
		Assert.Equal("MainMenu Credit", Open());
		Do("key Escape");
		Assert.Equal("MainMenu", Open());
		StartLevel(0);
		// In a level, Escape first closes the coin purchase panel over Pause, and a second press
		// leaves Pause for GamePlay.
		Do("UI_Controller.pauseBtnClicked", "UI_Manager.buyCoinBtnClicked", "key Escape");
		Assert.Equal("Pause", Open());
		Do("key Escape");
		Assert.Equal("GamePlay", Open());
	}

	[Fact]
	public void Settings_sliders_set_the_volumes()
	{
		// Slider commands must reach both the static volumes and the live AudioSource volumes.
		Do("UI_Manager.settingBtnClicked_menu", "slide sound 0.25", "slide music 0.5");
		Assert.Equal(0.25f, sound_Manager.soundVol);
		Assert.Equal(0.25f, sound_Manager.instance.sound.volume);
		Assert.Equal(0.5f, sound_Manager.musicVol);
		Assert.Equal(0.5f, sound_Manager.instance.music.volume);
	}

	[Fact]
	public void Rate_us_opens_the_page_and_quit_asks_first()
	{
		// Console output is captured only around the rate-us click and restored straight after, so
		// the "Opening" line with the URL is looked for in that span alone.
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		Do("UI_Manager.rateUsBtnClicked_menu");
		Console.SetOut(console);
		Assert.Contains("Opening " + ui.rateusUrl, printed.ToString());
		// No closes the quit panel and leaves Host.quit false; only yes sets it.
		Do("UI_Manager.quit_show", "UI_Manager.noBtnClicked_quit");
		Assert.Equal("MainMenu", Open());
		Assert.False(Host.quit);
		Do("UI_Manager.quit_show", "UI_Manager.yesBtnClicked_quit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void Garage_cycles_the_cars_with_their_stats_and_locks()
	{
		// Car 1 is locked at a price of 5000, and its three garage sliders take the values at
		// index 1 of the speed, handling and brake arrays.
		Do("UI_Manager.garajBtnClicked_menu", "UI_Manager.nextVehicleBtnClicked");
		Assert.False(ui.totalCarsGaraj[0].activeSelf);
		Assert.True(ui.totalCarsGaraj[1].activeSelf);
		Assert.Equal(new float[] { ui.slider_Speed[1], ui.slider_handling[1], ui.slider_break[1] },
			new[] { ui.speed_Garaj_Slider.value, ui.handling_Garaj_Slider.value, ui.break_Garaj_Slider.value });
		Assert.True(ui.carLockObj.activeSelf);
		Assert.Equal("5000", ui.carPrice.text);
		Do("UI_Manager.previousVehicleBtnClicked");
		Assert.False(ui.carLockObj.activeSelf);
		// Going back from car 0 wraps to car 7, priced 35000, and next from car 7 wraps to car 0,
		// so both ends of the eight cars wrap.
		Do("UI_Manager.previousVehicleBtnClicked");
		Assert.True(ui.totalCarsGaraj[7].activeSelf);
		Assert.Equal("35000", ui.carPrice.text);
		Do("UI_Manager.nextVehicleBtnClicked");
		Assert.True(ui.totalCarsGaraj[0].activeSelf);
		Assert.False(ui.totalCarsGaraj[7].activeSelf);
	}

	[Fact]
	public void Buying_a_car_takes_its_price_or_asks_for_coins()
	{
		// With no coins, buying car 1 opens coin purchase over the garage and leaves the car
		// locked.
		Do("UI_Manager.garajBtnClicked_menu", "UI_Manager.nextVehicleBtnClicked", "UI_Manager.purchaseCarBtnClicked_Garaj");
		Assert.Equal("MainMenu Garage CoinPurchase", Open());
		Assert.Equal(0, game.getCarStatus(1));
		// Adding 6000 and buying again takes the 5000 price: 6000 - 5000 = 1000 in the coin label.
		// The reload then proves both the unlock and the balance were saved.
		Do("UI_Manager.closeBtnClicked_coinPurchase", "GameManager.coinAdd 6000", "UI_Manager.purchaseCarBtnClicked_Garaj");
		Assert.False(ui.carLockObj.activeSelf);
		Assert.Equal("1000", ui.coinUpdateArr[0].text);
		Program.Load();
		Assert.Equal(1, game.getCarStatus(1));
		Assert.Equal(1000, game.getCoin());
	}

	[Fact]
	public void Play_takes_the_garage_car_only_when_it_is_unlocked()
	{
		// Next from the garage on locked car 1 stays in the garage, and the level then runs with
		// car 0.
		Do("UI_Manager.garajBtnClicked_menu", "UI_Manager.nextVehicleBtnClicked", "UI_Manager.nextBtnClicked_garaj");
		Assert.Equal("MainMenu Garage", Open());
		StartLevel(0);
		Assert.True(ui.totalCarsGamePlay[0].activeSelf);
		// Once car 1 is granted, the same next button goes on to level select, and the level shows
		// car 1 in place of car 0.
		Do("UI_Manager.mainMenuBtnClicked_pause", "wait 5.2", "GameManager.purchase_car_1", "UI_Manager.garajBtnClicked_menu", "UI_Manager.nextBtnClicked_garaj");
		Assert.Equal("MainMenu LevelSelect", Open());
		Do("UI_Manager.levelBtnClicked 0", "wait 5.2");
		Assert.True(ui.totalCarsGamePlay[1].activeSelf);
		Assert.False(ui.totalCarsGamePlay[0].activeSelf);
	}

	[Fact]
	public void Coin_calls_charge_only_what_the_balance_allows_and_save()
	{
		// From 300 coins, 301 is refused and 100 goes through, leaving 200 on screen and in
		// PlayerPrefs. Buying level 10 for 150 leaves 50 and does not touch level 1. Then 51 for
		// all cars is refused, and 50 brings the balance to 0 and saves car 7 as unlocked.
		game.coinAdd(300);
		Assert.False(game.coinSubtract(301));
		Assert.True(game.coinSubtract(100));
		Assert.Equal("200", ui.coinUpdateArr[0].text);
		Assert.Equal(200, PlayerPrefs.GetInt("coin"));
		Assert.True(game.purchaseLevel(10, 150));
		Assert.Equal(0, game.getLevelStatus(1));
		Assert.False(game.purchaseAllCars(51));
		Assert.True(game.purchaseAllCars(50));
		Assert.Equal(0, PlayerPrefs.GetInt("coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("car7"));
		Assert.Equal(15000, game.getCarPrice(3));
	}

	[Fact]
	public void In_app_grants_apply_and_are_saved()
	{
		// Pouch and crate together give 30000, the 1-10 grant unlocks level indexes 0 to 9 only,
		// and the car 3 grant leaves car 2 locked.
		Do("GameManager.purchased_pouch", "GameManager.purchased_crate", "GameManager.purchased_removeAds", "GameManager.purchased_1to10Levels", "GameManager.purchase_car_3");
		Assert.Equal(30000, game.getCoin());
		Assert.Equal(1, game.getLevelStatus(9));
		Assert.Equal(0, game.getLevelStatus(10));
		Assert.Equal(0, game.getCarStatus(2));
		// After the remaining level and car grants, a reload must show all 25 levels and 8 cars
		// unlocked, the balance kept and the removeAds flag saved.
		Do("GameManager.purchased_11to25Levels", "GameManager.purchase_car_1", "GameManager.purchase_car_2", "GameManager.purchase_car_4",
			"GameManager.purchase_car_5", "GameManager.purchase_car_6", "GameManager.purchase_car_7");
		Program.Load();
		Assert.Equal(30000, game.getCoin());
		Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
		Assert.All(Enumerable.Range(0, 25), i => Assert.Equal(1, game.getLevelStatus(i)));
		Assert.All(Enumerable.Range(0, 8), i => Assert.Equal(1, game.getCarStatus(i)));
		// Each bundle is granted alone from wiped prefs, and the two != comparisons encode the
		// results. All cars unlocks the 8 cars but not level 24, all levels unlocks level 24 but
		// not the cars, and the whole game unlocks both.
		foreach (string grant in new[] { "purchased_allCars", "purchase_allLevels", "purchase_wholeGames" })
		{
			PlayerPrefs.DeleteAll();
			Program.Load();
			Do("GameManager." + grant);
			Program.Load();
			Assert.Equal(grant != "purchase_allLevels", Enumerable.Range(0, 8).All(i => game.getCarStatus(i) == 1));
			Assert.Equal(grant != "purchased_allCars", game.getLevelStatus(24) == 1);
		}
	}

	[Fact]
	public void Level_select_runs_the_loading_bar_into_the_level()
	{
		// Level 3 is locked, so clicking it keeps level select open.
		Do("UI_Manager.playBtnClicked_menu", "UI_Manager.levelBtnClicked 3");
		Assert.Equal("MainMenu LevelSelect", Open());
		Assert.True(ui.levelBtns[3].transform.FindChild("lock").gameObject.activeSelf);
		// 2.5 seconds into the loading bar its text reads 49%; 2.6 more seconds finish it and
		// leave no panel open for the intro.
		Do("UI_Manager.levelBtnClicked 0", "wait 2.5");
		Assert.Equal("Loading", Open());
		Assert.Equal("Loading... (49%)", ui.loadingText.text);
		Do("wait 2.6");
		Assert.Equal("", Open());
		Assert.True(ui.totalCarsGamePlay[0].activeSelf);
		// Level 0 puts the player at (0, 0.1, 0) and shows only index 0 of the 25 start and end
		// markers, plus the first environment. The start camera and its Animator are on, and the
		// car waits without control and not in reverse.
		Near(new Vector3(0, 0.1f, 0), player.position);
		Assert.Equal(new[] { true }.Concat(Enumerable.Repeat(false, 24)), ui.startingPoint.Select(p => p.gameObject.activeSelf));
		Assert.Equal(new[] { true }.Concat(Enumerable.Repeat(false, 24)), ui.endingPoint.Select(p => p.gameObject.activeSelf));
		Assert.True(ui.Enviroment_L1[0].activeSelf);
		Assert.True(player.FindChild("Camera's").GetChild(0).gameObject.activeSelf);
		Assert.True(startCameraAnimatorManager.instance.GetComponent<Animator>().enabled);
		Assert.False(car.canControl);
		Assert.False(car.reverseGear);
		Assert.Equal("GamePlayMusic", sound_Manager.instance.music.clip.name);
		// Level 1 needs the 1-10 grant. Loading it hides the level 1 environment, shows level 2's
		// and starts the player at x 100.
		Do("GameManager.purchased_1to10Levels", "UI_Manager.mainMenuBtnClicked_pause", "wait 5.2", "UI_Manager.levelBtnClicked 1", "wait 5.2");
		Assert.False(ui.Enviroment_L1[0].activeSelf);
		Assert.True(ui.Enviroment_L2[0].activeSelf);
		Near(new Vector3(100, 0.1f, 0), player.position);
	}

	[Fact]
	public void Game_play_show_opens_play_and_gives_control_back()
	{
		// enable321goObj runs before gamePlay_show, and after both the countdown object must be
		// active and control handed back.
		Do("UI_Manager.playBtnClicked_menu", "UI_Manager.levelBtnClicked 0", "wait 5.2", "GameManager.enable321goObj", "UI_Manager.gamePlay_show");
		Assert.Equal("GamePlay", Open());
		Assert.True(car.canControl);
		Assert.True(game.threeTwoOneGoObject.activeSelf);
	}

	[Fact]
	public void Gear_slider_snaps_and_sets_the_gear()
	{
		StartLevel(0);
		// Gas is pressed first so the test can see reverse clear it.
		car.gasInput = 1;
		// 2.7 snaps to gear 3, reverse: the reverse button and back camera appear, the gas button
		// hides, and of the four gear labels only index 2 is outlined.
		Do("slide gear 2.7");
		Assert.Equal(3, controller.gareSlider.value);
		Assert.True(controller.reverseButton.activeSelf);
		Assert.False(controller.gasButton.activeSelf);
		Assert.True(carManager.instance.backCamera.activeSelf);
		Assert.True(car.reverseGear);
		Assert.Equal(0, car.gasInput);
		Assert.False(controller.reverseButton.GetComponent<Button>().interactable);
		Assert.Equal(new[] { false, false, true, false }, controller.gearText.Select(t => t.GetComponent<Outline>().enabled));
		// The reverse button is not clickable right after the change and becomes so within 0.1
		// seconds.
		Do("wait 0.1");
		Assert.True(controller.reverseButton.GetComponent<Button>().interactable);
		// 0.6 snaps to gear 1, forward, undoing each reverse change; the gas button is back but
		// not yet clickable.
		Do("slide gear 0.6");
		Assert.Equal(1, controller.gareSlider.value);
		Assert.False(car.reverseGear);
		Assert.False(carManager.instance.backCamera.activeSelf);
		Assert.True(controller.gasButton.activeSelf);
		Assert.False(controller.gasButton.GetComponent<Button>().interactable);
	}

	[Fact]
	public void Camera_button_cycles_the_car_cameras_under_an_open_back_camera()
	{
		StartLevel(0);
		Transform cameras = player.FindChild("Camera's");
		// The camera button swaps child 0 of Camera's for child 1. Pressed again while reverse has
		// the back camera open, it returns to child 0 and leaves the back camera on.
		Do("UI_Controller.changeCameraBtnClicked");
		Assert.False(cameras.GetChild(0).gameObject.activeSelf);
		Assert.True(cameras.GetChild(1).gameObject.activeSelf);
		Do("slide gear 3", "UI_Controller.changeCameraBtnClicked");
		Assert.True(cameras.GetChild(0).gameObject.activeSelf);
		Assert.False(cameras.GetChild(1).gameObject.activeSelf);
		Assert.True(carManager.instance.backCamera.activeSelf);
	}

	[Fact]
	public void Dragging_in_the_touch_area_turns_the_start_camera_round_the_car()
	{
		StartLevel(0);
		Transform camera = player.FindChild("Camera's").GetChild(0);
		// A 160-pixel horizontal drag turns the start camera to 10 degrees of yaw, and the camera
		// stays 5 units behind the car along its own rotation.
		Do("touch began 960 700", "touch moved 1000 700 160 0");
		Assert.Equal(10, camera.eulerAngles.y, 0.01f);
		Near(player.position + camera.rotation * new Vector3(0, 0, -5), camera.position);
		// A 900-pixel vertical drag is expected to stop the pitch at 80 degrees.
		Do("touch moved 1000 700 0 -900");
		Assert.Equal(80, camera.eulerAngles.x, 0.01f);
		// A drag that begins at (100, 100) must not turn the camera, even when it moves to where a
		// drag would count. Disable_Touch then stops a drag that begins at (960, 700) as well.
		Do("touch moved 100 100 160 0", "touch ended 100 100", "touch began 100 100", "touch moved 960 700 160 0", "touch ended 960 700");
		Assert.Equal(10, camera.eulerAngles.y, 0.01f);
		Do("MoveCamera.Disable_Touch", "touch began 960 700", "touch moved 1000 700 160 0");
		Assert.Equal(10, camera.eulerAngles.y, 0.01f);
	}

	[Fact]
	public void Follow_camera_trails_the_car_and_the_orbit_camera_circles_it()
	{
		StartLevel(0);
		Transform follow = player.FindChild("Camera's").GetChild(1);
		// With the follow camera on and the car moved to (0, 0, 10), four seconds let the camera
		// settle at (0, 5, 0), 10 units behind and 5 above.
		Do("UI_Controller.changeCameraBtnClicked", "drive 0 0 10", "wait 4");
		Near(new Vector3(0, 5, 0), follow.position);
		// Failing turns on CameraRotate. Its bearing around the player, taken with Atan2 in
		// degrees, must move 20 degrees in one second, and its height stays at 8.15. IEEERemainder
		// wraps the difference into -180..180, so crossing the ±180 line still reads 20.
		Do("UI_Manager.fail_show");
		Transform orbit = player.FindChild("CameraRotate");
		Assert.True(orbit.gameObject.activeSelf);
		double Bearing() => Math.Atan2(orbit.position.x - player.position.x, orbit.position.z - player.position.z) * 180 / Math.PI;
		double before = Bearing();
		Do("wait 1");
		Assert.Equal(20, Math.Abs(Math.IEEERemainder(Bearing() - before, 360)), 0.5);
		Assert.Equal(8.15f, orbit.position.y, 0.001f);
	}

	[Fact]
	public void Pause_parks_the_car_and_resume_restores_the_gear()
	{
		StartLevel(0);
		// Pausing in gear 3 drops control and reverse; resume must put both back.
		Do("slide gear 3", "UI_Controller.pauseBtnClicked", "wait 0.3");
		Assert.Equal("Pause", Open());
		Assert.False(car.canControl);
		Assert.False(car.reverseGear);
		Do("UI_Manager.resumeBtnClicked_pause");
		Assert.Equal("GamePlay", Open());
		Assert.True(car.canControl);
		Assert.True(car.reverseGear);
		// Restart from pause, after driving away, puts the player back at the level start with no
		// panel open.
		Do("drive 0 0 12", "UI_Controller.pauseBtnClicked", "UI_Manager.restartBtnClicked_pause");
		Assert.Equal("", Open());
		Near(new Vector3(0, 0.1f, 0), player.position);
		// Leaving for the menu shows Loading first; after it the player is hidden and menu music
		// is back.
		Do("UI_Controller.pauseBtnClicked", "UI_Manager.mainMenuBtnClicked_pause");
		Assert.Equal("Loading", Open());
		Do("wait 5.2");
		Assert.Equal("MainMenu", Open());
		Assert.False(player.gameObject.activeSelf);
		Assert.Equal("MenuMusic", sound_Manager.instance.music.clip.name);
	}

	[Fact]
	public void Parking_at_P_completes_the_level()
	{
		// The saved tutorial flag keeps the first tutorial hidden.
		PlayerPrefs.SetInt("tutorial", 1);
		StartLevel(0);
		Assert.False(game.tut_1.activeSelf);
		// Gear 4 at z 20 is not parking at P. The car has to go back to gear 1 and reach z 30, and
		// only then does gear 4 give Complete.
		Do("drive 0 0 20", "slide gear 4");
		Assert.False(FinishManager.posibleParking);
		Do("slide gear 1", "drive 0 0 30");
		Assert.True(FinishManager.posibleParking);
		Assert.Equal("GamePlay", Open());
		Do("slide gear 4");
		Assert.Equal("Complete", Open());
		// Two seconds let the 1000 first-time reward count up on the third coin label, and the
		// saved level1 key unlocks level index 1.
		Do("wait 2");
		Assert.Equal("1000", ui.coinUpdateArr[2].text);
		Assert.Equal("Coin", sound_Manager.instance.sound.lastOneShot.name);
		Assert.Equal(1, PlayerPrefs.GetInt("level1"));
		Do("UI_Manager.nextBtnClicked_complete");
		Assert.Equal("MainMenu LevelSelect", Open());
		Assert.False(ui.levelBtns[1].transform.FindChild("lock").gameObject.activeSelf);
		Assert.False(ui.Enviroment_L1[0].activeSelf);
		// Replaying level 0 pays the repeat reward of 200, giving 1200. Retry restarts at the
		// level start, and the menu button from Complete goes through loading back to the menu
		// with the environment hidden.
		Do("UI_Manager.levelBtnClicked 0", "wait 5.2", "UI_Manager.gamePlay_show", "drive 0 0 30", "slide gear 4", "wait 2");
		Assert.Equal(1200, game.getCoin());
		Do("UI_Manager.retryBtnClicked_complete");
		Assert.Equal("", Open());
		Near(new Vector3(0, 0.1f, 0), player.position);
		Do("UI_Manager.gamePlay_show", "drive 0 0 30", "slide gear 4", "UI_Manager.mainMenuBtnClicked_complete", "wait 5.2");
		Assert.Equal("MainMenu", Open());
		Assert.False(ui.Enviroment_L1[0].activeSelf);
	}

	[Fact]
	public void Failing_offers_try_again_the_checkpoint_and_the_menu()
	{
		// Level 7 needs the all-levels grant. Try again puts the car back at the level start (700,
		// 0.1, 0) and turns off the orbit camera.
		Do("GameManager.purchase_allLevels");
		StartLevel(7);
		Do("drive 700 0 12", "UI_Manager.fail_show");
		Assert.Equal("Fail", Open());
		Assert.True(player.FindChild("CameraRotate").gameObject.activeSelf);
		Do("UI_Manager.tryAgainBtnClicked_fail");
		Assert.Equal("", Open());
		Near(new Vector3(700, 0.1f, 0), player.position);
		Assert.False(player.FindChild("CameraRotate").gameObject.activeSelf);
		// Continuing from the checkpoint puts the player 0.1 above CheckPoints[2] and keeps
		// checkpoint triggers live until the menu is reached.
		Do("UI_Manager.gamePlay_show", "UI_Manager.fail_show", "UI_Manager.checkPointToContinue_fail");
		Near(ui.CheckPoints[2].position + new Vector3(0, 0.1f, 0), player.position);
		Assert.True(CheckPoint_Trigger.triggerAvailable);
		Do("UI_Manager.fail_show", "UI_Manager.mainMenuBtnClicked_fail");
		Assert.Equal("Loading", Open());
		Do("wait 5.2");
		Assert.Equal("MainMenu", Open());
		Assert.False(CheckPoint_Trigger.triggerAvailable);
	}

	[Fact]
	public void Tutorial_steps_end_on_the_camera_change_and_on_parking()
	{
		// With fresh prefs, level 0 shows the first tutorial.
		StartLevel(0);
		Assert.True(game.tut_1.activeSelf);
		Do("GameManager.disable_tut_1", "GameManager.tut_1_done true", "GameManager.enable_tut_2");
		Assert.False(game.tut_1.activeSelf);
		// The camera button both closes tut_2 and marks it done, and tutorial_reset clears the
		// done flags.
		Do("UI_Controller.changeCameraBtnClicked");
		Assert.False(game.tut_2.activeSelf);
		Assert.True(GameManager.tut_2_done);
		Do("GameManager.tutorial_reset");
		Assert.False(GameManager.tut_2_done);
		// Gear 4 away from P does not finish tut_3, but parking at P does. That also saves the
		// tutorial flag and destroys tut_1 and tut_3, so their Unity bool conversion reads false.
		Do("GameManager.enable_tut_3", "slide gear 4");
		Assert.False(GameManager.tut_3_done);
		Do("slide gear 1", "drive 0 0 30");
		Assert.True(game.tut_3.activeSelf);
		Do("slide gear 4");
		Assert.True(GameManager.tut_3_done);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
		Assert.False(game.tut_1);
		Assert.False(game.tut_3);
	}

	[Fact]
	public void Messages_and_the_coin_effect()
	{
		StartLevel(0);
		// The last word names the colour and the rest is shown as text; the second call, with a
		// trailing number, still leaves the colour red.
		Do("GameManager.showMsgNotification Not enough coins red");
		Assert.True(game.msgNotification.gameObject.activeSelf);
		Assert.Equal("Not enough coins", game.msgNotification.text);
		Do("GameManager.showMsgNotification Still red 7");
		Assert.Equal(Color.red, game.msgNotification.color);
		Do("GameManager.showMsgNotification Go green");
		Assert.Equal(Color.green, game.msgNotification.color);
		Do("UI_Controller.showInfoMessageText Park here", "UI_Manager.updateStatus_rewarded_status Ready green");
		Assert.Equal("Park here", controller.info_message_Text.text);
		Assert.True(controller.info_message_Text.gameObject.activeSelf);
		Assert.Equal(Color.green, ui.rewarded_status.color);
		// After moving to (5, 0, 5), the coin effect spawns 2 units above the player as its child,
		// and coinInstantaitedDelete removes it.
		Do("drive 5 0 5", "GameManager.coinInstantiate");
		GameObject coin = GameObject.Find("CoinSuccess(Clone)");
		Near(new Vector3(5, 2, 5), coin.transform.position);
		Assert.Same(player, coin.transform.parent);
		Do("GameManager.coinInstantaitedDelete");
		Assert.Null(GameObject.Find("CoinSuccess(Clone)"));
	}

	[Fact]
	public void Progress_survives_a_restart()
	{
		// 20000 less 5000 for car 1 plus the 1000 first reward for level 0 gives 16000. That
		// balance, car 1, level 1 and the tutorial flag must all come back after a reload.
		Do("GameManager.coinAdd 20000", "UI_Manager.garajBtnClicked_menu", "UI_Manager.nextVehicleBtnClicked", "UI_Manager.purchaseCarBtnClicked_Garaj");
		StartLevel(0);
		Do("drive 0 0 30", "slide gear 4", "wait 2");
		Program.Load();
		Assert.Equal("16000", ui.coinUpdateArr[0].text);
		Assert.Equal(1, game.getCarStatus(1));
		Assert.Equal(1, game.getLevelStatus(1));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
	}
}
