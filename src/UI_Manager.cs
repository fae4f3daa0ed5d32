/*
 * Drives the game's menu and in-game screens by switching panel GameObjects on and off, and it
 * coordinates the car controller, sound manager, game manager and ad calls around each switch.
 * Button handlers call paired show/hide methods. Several hide methods also restore car control or
 * clear native ads, so the order of these calls decides which panels and ads stay visible.
 * Starting a level or going back to the menu runs through showLoading, whose coroutine fills a
 * progress bar and then calls loadLevel or one of the menu-return routines, chosen by a string
 * name. loadLevel places the chosen car at the level's start point and turns on that level's
 * environment objects, after first hiding the objects of the level still stored in
 * GameManager.currentLevel. The garage steps a static car index, and that index also decides which
 * gameplay car is used when the player moves on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_Manager : MonoBehaviour
{
    /// <summary>
    /// Panels are plain GameObjects toggled with SetActive, and Update and coinPurchase_hide read
    /// their activeSelf as the current screen state.
    /// </summary>
    [HideInInspector]
    public GameObject mainMenu_Panel;

    [HideInInspector]
    public GameObject setting_Panel;

    [HideInInspector]
    public GameObject pause_Panel;

    [HideInInspector]
    public GameObject fail_Panel;

    [HideInInspector]
    public GameObject complete_Panel;

    [HideInInspector]
    public GameObject level_Selection_Panel;

    [HideInInspector]
    public GameObject garaj_Panel;

    [HideInInspector]
    public GameObject quit_Panel;
    [HideInInspector]
    public GameObject credit;
    [HideInInspector]
    public GameObject coinPurchase_Panel;
    [HideInInspector]
    public GameObject inApp_Panel;

    /// <summary>
    /// Holds the in-game HUD; gamePlay_show and gamePlay_hide toggle it together with touch input
    /// on MoveCamera when that instance exists.
    /// </summary>
    [HideInInspector]
    public GameObject gamePlay_Canvas;
    [HideInInspector]
    public GameObject startUp_Panel;
    [HideInInspector]
    public GameObject loading_Panel; 

    /// <summary>
    /// Start sets these sliders from sound_Manager's stored volumes, and the valueChangeSlider
    /// methods push changes back.
    /// </summary>
    [HideInInspector]
    public Slider sound_slider;
    [HideInInspector]
    public Slider music_slider;

    /// <summary>
    /// Index i matches level i. Every button from index 1 up needs a child named lock, which
    /// levelBtnManage hides once that level is unlocked. Button 0 is never touched.
    /// </summary>
    [HideInInspector]
    public Button[] levelBtns;

    /// <summary>
    /// Indexed by level number. loadLevel reads both arrays at the same index, and
    /// removeStarting_EndingPoint walks endingPoint using startingPoint's length, so the two arrays
    /// need the same length.
    /// </summary>
    [HideInInspector]
    public Transform[] startingPoint;
    [HideInInspector]
    public Transform[] endingPoint;
    /// <summary>
    /// Enviroment_L1 holds the objects for level index 0, L2 for index 1, and so on up to L25 for
    /// index 24; loadLevel and hideCurrentEnviroment both switch on this mapping.
    /// </summary>
    [HideInInspector]
    public GameObject[] Enviroment_L1;
    [HideInInspector]
    public GameObject[] Enviroment_L2;
    [HideInInspector]
    public GameObject[] Enviroment_L3;
    [HideInInspector]
    public GameObject[] Enviroment_L4;
    [HideInInspector]
    public GameObject[] Enviroment_L5;
    [HideInInspector]
    public GameObject[] Enviroment_L6;
    [HideInInspector]
    public GameObject[] Enviroment_L7;
    [HideInInspector]
    public GameObject[] Enviroment_L8;
    [HideInInspector]
    public GameObject[] Enviroment_L9;
    [HideInInspector]
    public GameObject[] Enviroment_L10;
    [HideInInspector]
    public GameObject[] Enviroment_L11;
    [HideInInspector]
    public GameObject[] Enviroment_L12;
    [HideInInspector]
    public GameObject[] Enviroment_L13;
    [HideInInspector]
    public GameObject[] Enviroment_L14;
    [HideInInspector]
    public GameObject[] Enviroment_L15;
    [HideInInspector]
    public GameObject[] Enviroment_L16;
    [HideInInspector]
    public GameObject[] Enviroment_L17;
    [HideInInspector]
    public GameObject[] Enviroment_L18;
    [HideInInspector]
    public GameObject[] Enviroment_L19;
    [HideInInspector]
    public GameObject[] Enviroment_L20;
    [HideInInspector]
    public GameObject[] Enviroment_L21;
    [HideInInspector]
    public GameObject[] Enviroment_L22;
    [HideInInspector]
    public GameObject[] Enviroment_L23;
    [HideInInspector]
    public GameObject[] Enviroment_L24;
    [HideInInspector]
    public GameObject[] Enviroment_L25;
    GameObject rotatingCamera;

    /// <summary>
    /// Garage display cars and gameplay cars are both indexed by currentCarIndex, so position i in
    /// each array must be the same car.
    /// </summary>
    [HideInInspector]
    public GameObject[] totalCarsGaraj;

    [HideInInspector]
    public GameObject[] totalCarsGamePlay;

    /// <summary>
    /// Per-car stat values shown on the garage sliders and read at currentCarIndex; each array
    /// needs at least as many entries as totalCarsGaraj.
    /// </summary>
    [HideInInspector]
    public int[] slider_Speed;
    [HideInInspector]
    public int[] slider_handling;
    [HideInInspector]
    public int[] slider_break;

    [HideInInspector]
    public Slider speed_Garaj_Slider;
    [HideInInspector]
    public Slider handling_Garaj_Slider;
    [HideInInspector]
    public Slider break_Garaj_Slider;
        
    [HideInInspector]
    public GameObject carLockObj;
    [HideInInspector]
    public Text carPrice;
    /// <summary>
    /// Turned on together with the garage while the canvas switches to ScreenSpaceCamera, and
    /// turned off again in garaj_hide.
    /// </summary>
    [HideInInspector]
    public GameObject camera_UI_Render;

    /// <summary>
    /// setCoinUpdateText writes the same coin total into every Text here.
    /// </summary>
    [HideInInspector]
    public Text[] coinUpdateArr;

    [HideInInspector]
    public Text loadingText;

    [HideInInspector]
    public Slider loadingSlider;

    [HideInInspector]
    public string rateusUrl;

    /// <summary>
    /// Gear recorded when pausing, so that resume can put the controller back into forward or
    /// reverse after SetParking.
    /// </summary>
    bool isForwardGear = true;


    /// <summary>
    /// Read by checkPointToContinue_fail at index currentLevel minus 5; for example, level index 7
    /// uses CheckPoints[2].
    /// </summary>
    public Transform[] CheckPoints;

    // UnityAds Start
    [HideInInspector]
    public Text rewarded_status;
    // UnityAds End

    GameObject selectedCar;

    /// <summary>
    /// Set in Awake so other scripts can reach this component. If several exist, the last one to
    /// run Awake is kept.
    /// </summary>
    public static UI_Manager instance;

    public void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        sound_slider.value = sound_Manager.soundVol;
        music_slider.value = sound_Manager.musicVol;

        // levelBtn Enable Disable -- start

        levelBtnManage();    // levelBtn Enable Disable -- end

        // Default car until the player picks one through Play or the garage. Many handlers call
        // SetActive on selectedCar, so it has to be assigned before any of them runs.
        selectedCar = totalCarsGamePlay[0];
    }

    void Update()
    {
        // The back key closes at most one panel per press. On the main menu the sub-panels are
        // checked in a fixed order and only the first active one closes; with settings and garage
        // both open, only settings closes. Outside the menu an open coin panel goes first, and
        // Escape on the pause panel resumes play.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (mainMenu_Panel.activeSelf)
            {
                if (setting_Panel.activeSelf)
                {
                    setting_hide();
                    // A large native ad is requested again after a menu sub-panel closes, because
                    // setting_hide and several other hides clear native ads.
                    AdsManager.Instance.nativeaddLarge();
                }

                else if (coinPurchase_Panel.activeSelf)
                {
                    coinPurchase_hide();
                    AdsManager.Instance.nativeaddLarge();
                }

                else if (garaj_Panel.activeSelf)
                {
                    garaj_hide();
                    AdsManager.Instance.nativeaddLarge();
                }

                else if (level_Selection_Panel.activeSelf)
                {
                    level_hide();
                    AdsManager.Instance.nativeaddLarge();
                }

                else if (quit_Panel.activeSelf)
                {
                    quit_hide();
                    AdsManager.Instance.nativeaddLarge();
                }

                else if (coinPurchase_Panel.activeSelf)
                {
                    coinPurchase_hide();
                    AdsManager.Instance.nativeaddLarge();
                }

                else if (inApp_Panel.activeSelf)
                {
                    backBtnClicked_inAPP();
                    AdsManager.Instance.nativeaddLarge();
                }

                else if (credit.activeSelf)
                {
                    closeBtnClicked_credit();
                    AdsManager.Instance.nativeaddLarge();
                }
            }

            else if (coinPurchase_Panel.activeSelf)
            {
                coinPurchase_hide();
                AdsManager.Instance.nativeaddLarge();
            }
            else if (pause_Panel.activeSelf)
            {
                // Unlike backBtnClicked_pause, this path also restores the gear recorded at pause.
                resumeBtnClicked_pause();
            } 
        } 
    }

    /// <summary>
    /// Opens settings and closes the other menu sub-panels, so only one of them overlays the main
    /// menu.
    /// </summary>
    public void settingBtnClicked_menu()
    {
        setting_show();
        level_hide();
        garaj_hide();
        inApp_hide();
        quit_hide();
    }

    public void backBtnClicked_setting()
    {
        setting_hide();
    }

    public void garajBtnClicked_menu()
    {
        garaj_show();
        level_hide();
        inApp_hide();
        setting_hide();
        quit_hide();
    }

    public void backBtnckClicked_garaj()
    {
        garaj_hide();
    }

    /// <summary>
    /// Falls back to car 0 when the garage's current car is locked, so the locked car is not taken
    /// into the level.
    /// </summary>
    public void playBtnClicked_menu()
    {
        if (GameManager.instance.getCarStatus(currentCarIndex) == 1)  // if currentCar is Unlocked then use that
        {
            selectedCar = totalCarsGamePlay[currentCarIndex];
        }
        else{
            selectedCar = totalCarsGamePlay[0];
        }

        level_show();
        garaj_hide();
        setting_hide();
        
        quit_hide();
        inApp_hide();
    }

    public void backBtnClicked_level()
    {
        level_hide();
    }

    public void backBtnClicked_quit()
    {
        quit_hide();
    }

    public void rateUsBtnClicked_menu()
    {
        Application.OpenURL(rateusUrl);

    }

    public void shareBtnClicked_menu()
    {
    }


    /// <summary>
    /// Returns to the HUD without restoring the recorded gear; pause_hide still re-enables control
    /// through timeScaleOne while the car is active.
    /// </summary>
    public void backBtnClicked_pause()
    {
        pause_hide();
        gamePlay_show();

    }

    /// <summary>
    /// Both back buttons on the result screens route to the main-menu handlers, so they go through
    /// the loading screen.
    /// </summary>
    public void backBtnClicked_fail()
    {
        mainMenuBtnClicked_fail();
    }

    public void backBtnClicked_complete()
    {
        mainMenuBtnClicked_complete();
    }

    /// <summary>
    /// Called when the slider changes; passes the raw slider value to sound_Manager.
    /// </summary>
    public void valueChangeSlider_sound()
    {
        sound_Manager.instance.soundVolChange(sound_slider.value);
    }

    public void valueChangeSlider_music()
    {
        sound_Manager.instance.musicVolChange(music_slider.value);
    }

    /// <summary>
    /// pause_hide restores car control first, then gamePlay_show brings the HUD back, then the gear
    /// saved in pauseBtnClicked_gamePlay is applied again.
    /// </summary>
    public void resumeBtnClicked_pause()
    {
        pause_hide();
        gamePlay_show();
        if (isForwardGear)
        {
            RCCCarControllerV2.instance.SetForwareGare();
        }
        else
        {
            RCCCarControllerV2.instance.SetReverseGare();
        }
    }

    /// <summary>
    /// Restarts the current level directly, without the loading screen. Because currentLevel equals
    /// the level passed in, loadLevel hides this level's environment and then enables it again.
    /// </summary>
    public void restartBtnClicked_pause()
    {
        selectedCar.SetActive(false);

        pause_hide();
        gamePlay_hide(); 
        loadLevel(GameManager.currentLevel);
        GameManager.instance.setGameFail(false);
    }

    /// <summary>
    /// Goes to the menu through the loading screen. The level argument 0 is ignored, because only
    /// the loadLevel branch of the coroutine reads it.
    /// </summary>
    public void mainMenuBtnClicked_pause()
    {
        pause_hide();
        selectedCar.SetActive(false);
        showLoading("mainMenu_pause",0, true);
        AdsManager.Instance.ShowInterstitial();
    }
    

    /// <summary>
    /// Runs from the loading coroutine once the bar passes 100; it swaps the HUD for the main menu
    /// and requests the menu ads.
    /// </summary>
    public void mainMenuBtnClickedWithLoading_pause()
    {
        pause_hide();
        hideGamePlay_showMenu();
        mainMenu_show();
        selectedCar.SetActive(false);
        AdsManager.Instance.ShowBannerAtTopLeft();
        AdsManager.Instance.nativeaddLarge();
    }

    /// <summary>
    /// Reloads the current level at its start point and clears the checkpoint flag, so a later
    /// continue has to set it again.
    /// </summary>
    public void tryAgainBtnClicked_fail()
    {
        selectedCar.SetActive(false);
        fail_hide();
        gamePlay_hide();  
        loadLevel(GameManager.currentLevel);
        GameManager.instance.setGameFail(false);
        CheckPoint_Trigger.triggerAvailable = false;
    }

    /// <summary>
    /// Passes -1 as the level; the coroutine's main-menu branches ignore it, and its loadLevel
    /// branch needs level &gt;= 0.
    /// </summary>
    public void mainMenuBtnClicked_fail()
    {
        fail_hide();
        selectedCar.SetActive(false);
        showLoading("mainMenu_fail", -1, true);
        GameManager.instance.setGameFail(false);  
        AdsManager.Instance.ShowInterstitial();
        AdsManager.Instance.ShowBannerAtTopLeft() ;
    }

    /// <summary>
    /// tryAgainBtnClicked_fail runs first and sets triggerAvailable back to false, so the flag has
    /// to be set to true after it. The car then moves from the level start to
    /// CheckPoints[currentLevel - 5] (level index 6 gives CheckPoints[1]). As in loadLevel, it is
    /// switched off during the move and placed slightly above the point.
    /// </summary>
    public void checkPointToContinue_fail()
    {
        tryAgainBtnClicked_fail();
        CheckPoint_Trigger.triggerAvailable = true;

        selectedCar.SetActive(false);
        selectedCar.transform.position = new Vector3(CheckPoints[GameManager.currentLevel-5].position.x, CheckPoints[GameManager.currentLevel-5].position.y+0.1f, CheckPoints[GameManager.currentLevel-5].position.z);
        selectedCar.transform.rotation = CheckPoints[GameManager.currentLevel-5].rotation;
        selectedCar.SetActive(true);
    }

    /// <summary>
    /// Private; in this class it is reached only from the loading coroutine's mainMenu_fail branch.
    /// </summary>
    void mainMenuBtnClickedWithLoading_fail()
    {
        fail_hide();
        hideGamePlay_showMenu();
        mainMenu_show();
        selectedCar.SetActive(false);
        AdsManager.Instance.ShowBannerAtTopLeft();
        AdsManager.Instance.nativeaddLarge();
    }

    /// <summary>
    /// Goes straight back to level selection, with no loading screen. The finished level's
    /// environment is hidden here because no loadLevel runs before the next choice. level_show
    /// refreshes the lock icons, including the level that complete_show just unlocked.
    /// </summary>
    public void nextBtnClicked_complete()
    {
        complete_hide();
        mainMenu_show();
        level_show();
        selectedCar.SetActive(false);

        hideCurrentEnviroment(GameManager.currentLevel);
        AdsManager.Instance.ShowBannerAtTopLeft();
    }

    /// <summary>
    /// Same restart path as restartBtnClicked_pause, starting from the complete panel.
    /// </summary>
    public void retryBtnClicked_complete()
    {
        selectedCar.SetActive(false);

        complete_hide();
        gamePlay_hide();   
        loadLevel(GameManager.currentLevel);
        GameManager.instance.setGameFail(false);
    }

    /// <summary>
    /// Hides the finished level's environment while the loading screen takes the player back to the
    /// menu.
    /// </summary>
    public void mainMenuBtnClicked_complete()
    {
        complete_hide();
        selectedCar.SetActive(false);
        showLoading("mainMenu_complete",-1, true);
        hideCurrentEnviroment(GameManager.currentLevel);

        AdsManager.Instance.ShowInterstitial();
    }

    void mainMenuBtnClickedWithLoading_complete()
    {
        hideGamePlay_showMenu();
        complete_hide();
        mainMenu_show();
        selectedCar.SetActive(false);
        AdsManager.Instance.ShowBannerAtTopLeft();
        AdsManager.Instance.nativeaddLarge();
    }

    public void showStartUpPanel()
    {
        startUp_Panel.SetActive(true);
    }
    /// <summary>
    /// Levels whose status is not 1 are ignored and give no feedback. For an unlocked level the
    /// menu is hidden, and the loading coroutine later calls loadLevel with this index.
    /// </summary>
    public void levelBtnClicked(int level)
    {
        if (GameManager.instance.getLevelStatus(level) == 1)
        {
            level_hide();
            mainMenu_hide();
            showLoading("loadLevel", level, true);
        }
    }

    /// <summary>
    /// Sets up a level in this scene. The car is moved while inactive to the level's start point
    /// and only this level's start and end markers stay on. The previous level's environment is
    /// hidden, the controller is held in forward gear with control off, and the gear slider is
    /// reset. Then currentLevel is updated and the new environment is turned on.
    /// </summary>
    void loadLevel(int level)
    {
        selectedCar.SetActive(false);
        selectedCar.transform.position = new Vector3(startingPoint[level].position.x, startingPoint[level].position.y+0.1f, startingPoint[level].position.z);
        selectedCar.transform.rotation = startingPoint[level].rotation;
        selectedCar.SetActive(true);

        UI_Controller.instance.setStartCameraRotationEnable();

        removeStarting_EndingPoint();
        startingPoint[level].gameObject.SetActive(true);
        endingPoint[level].gameObject.SetActive(true);

        FinishManager.instance.setWheelColliderForPlayer();
        // Has to run before currentLevel is reassigned below, or the previous level's objects
        // would stay on. On a restart the same level is hidden here and then enabled again by the
        // switch.
        hideCurrentEnviroment(GameManager.currentLevel);
        RCCCarControllerV2.instance.canControl = false;
        RCCCarControllerV2.instance.SetForwareGare();
        hideMenu_showGamePlay();

        UI_Controller.instance.setGearSliderValue(0);

        GameManager.instance.setGameFail(false);

        // Tutorial 1 starts only on level index 0, when the stored tutorial value is 0 and
        // GameManager.tut_1_done is still false.
        if (level == 0 && PlayerPrefs.GetInt("tutorial")==0 && GameManager.tut_1_done == false)///////// tut
        {
            GameManager.instance.show_Tutorial_1();
        }

        // From here on, currentLevel names the new level, which the pause, fail, checkpoint and
        // complete handlers reuse.
        GameManager.currentLevel = level;

        // A level outside 0 to 24 matches no case and turns on no environment objects.
        switch (level)
        {
            case 0:
                for (int i = 0; i < Enviroment_L1.Length; i++)
                {
                    Enviroment_L1[i].SetActive(true);
                }
                break;
            case 1:
                for (int i = 0; i < Enviroment_L2.Length; i++)
                {
                    Enviroment_L2[i].SetActive(true);
                }
                break;

            case 2:
                for (int i = 0; i < Enviroment_L3.Length; i++)
                {
                    Enviroment_L3[i].SetActive(true);
                }
                break;


            case 3:
                for (int i = 0; i < Enviroment_L4.Length; i++)
                {
                    Enviroment_L4[i].SetActive(true);
                }
                break;

            case 4:
                for (int i = 0; i < Enviroment_L5.Length; i++)
                {
                    Enviroment_L5[i].SetActive(true);
                }
                break;

            case 5:
                for (int i = 0; i < Enviroment_L6.Length; i++)
                {
                    Enviroment_L6[i].SetActive(true);
                }
                break;

            case 6:
                for (int i = 0; i < Enviroment_L7.Length; i++)
                {
                    Enviroment_L7[i].SetActive(true);
                }
                break;

            case 7:
                for (int i = 0; i < Enviroment_L8.Length; i++)
                {
                    Enviroment_L8[i].SetActive(true);
                }
                break;

            case 8:
                for (int i = 0; i < Enviroment_L9.Length; i++)
                {
                    Enviroment_L9[i].SetActive(true);
                }
                break;

            case 9:
                for (int i = 0; i < Enviroment_L10.Length; i++)
                {
                    Enviroment_L10[i].SetActive(true);
                }
                break;

            case 10:
                for (int i = 0; i < Enviroment_L11.Length; i++)
                {
                    Enviroment_L11[i].SetActive(true);
                }
                break;

            case 11:
                for (int i = 0; i < Enviroment_L12.Length; i++)
                {
                    Enviroment_L12[i].SetActive(true);
                }
                break;

            case 12:
                for (int i = 0; i < Enviroment_L13.Length; i++)
                {
                    Enviroment_L13[i].SetActive(true);
                }
                break;

            case 13:
                for (int i = 0; i < Enviroment_L14.Length; i++)
                {
                    Enviroment_L14[i].SetActive(true);
                }
                break;

            case 14:
                for (int i = 0; i < Enviroment_L15.Length; i++)
                {
                    Enviroment_L15[i].SetActive(true);
                }
                break;

            case 15:
                for (int i = 0; i < Enviroment_L16.Length; i++)
                {
                    Enviroment_L16[i].SetActive(true);
                }
                break;

            case 16:
                for (int i = 0; i < Enviroment_L17.Length; i++)
                {
                    Enviroment_L17[i].SetActive(true);  
                }
                break;

            case 17:
                for (int i = 0; i < Enviroment_L18.Length; i++)
                {
                    Enviroment_L18[i].SetActive(true);
                }
                break;

            case 18:
                for (int i = 0; i < Enviroment_L19.Length; i++)
                {
                    Enviroment_L19[i].SetActive(true);
                }
                break;

            case 19:
                for (int i = 0; i < Enviroment_L20.Length; i++)
                {
                    Enviroment_L20[i].SetActive(true);
                }
                break;

            case 20:
                for (int i = 0; i < Enviroment_L21.Length; i++)
                {
                    Enviroment_L21[i].SetActive(true);
                }
                break;

            case 21:
                for (int i = 0; i < Enviroment_L22.Length; i++)
                {
                    Enviroment_L22[i].SetActive(true);
                }
                break;

            case 22:
                for (int i = 0; i < Enviroment_L23.Length; i++)
                {
                    Enviroment_L23[i].SetActive(true);
                }
                break;

            case 23:
                for (int i = 0; i < Enviroment_L24.Length; i++)
                {
                    Enviroment_L24[i].SetActive(true);
                }
                break;

            case 24:
                for (int i = 0; i < Enviroment_L25.Length; i++)
                {
                    Enviroment_L25[i].SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Static, so every UI_Manager shares it and it keeps its value when this component is
    /// recreated. It indexes the garage, gameplay and stat arrays together.
    /// </summary>
    static int currentCarIndex=0;
    /// <summary>
    /// Steps forward with wraparound: with 5 garage cars, index 4 goes to 0. The old car is
    /// switched off before the index changes, and then the stat sliders and the lock overlay are
    /// refreshed for the new car.
    /// </summary>
    public void nextVehicleBtnClicked()
    {
        totalCarsGaraj[currentCarIndex].SetActive(false);

        if (currentCarIndex == totalCarsGaraj.Length - 1)
        {
            currentCarIndex = 0;
        }
        else
        {
            currentCarIndex += 1;
        }

        totalCarsGaraj[currentCarIndex].SetActive(true);

        speed_Garaj_Slider.value = slider_Speed[currentCarIndex];
        handling_Garaj_Slider.value = slider_handling[currentCarIndex];
        break_Garaj_Slider.value = slider_break[currentCarIndex];

        if (GameManager.instance.getCarStatus(currentCarIndex) == 1) // carStatusLock = 0, carStatusUnlock = 1
        {
            carLockObj.SetActive(false);
        }
        else
        {
            carLockObj.SetActive(true);
            // The price is written only for locked cars; unlocked cars have the lock overlay
            // turned off.
            setCarPrice();
        }
    }

    /// <summary>
    /// Mirror of nextVehicleBtnClicked: from index 0 it wraps to the last car, for example index 4
    /// when there are 5 cars.
    /// </summary>
    public void previousVehicleBtnClicked()
    {
        totalCarsGaraj[currentCarIndex].SetActive(false);

        if (currentCarIndex == 0)
        {
            currentCarIndex = totalCarsGaraj.Length - 1;
        }
        else
        {
            currentCarIndex -= 1;
        }

        totalCarsGaraj[currentCarIndex].SetActive(true);



        speed_Garaj_Slider.value = slider_Speed[currentCarIndex];
        handling_Garaj_Slider.value = slider_handling[currentCarIndex];
        break_Garaj_Slider.value = slider_break[currentCarIndex];

        if (GameManager.instance.getCarStatus(currentCarIndex) == 1) // carStatusLock = 0, carStatusUnlock = 1
        {
            carLockObj.SetActive(false);
        }
        else
        {
            carLockObj.SetActive(true);
            setCarPrice();
        }
    }

    /// <summary>
    /// Enables the Animator on the start-up panel's first child, so that child must carry an
    /// Animator.
    /// </summary>
    public void startEnginBtnClicked_startUp()
    {
        startUp_Panel.transform.GetChild(0).GetComponent<Animator>().enabled = true;
        sound_Manager.instance.startEnginSound_play();
    }


    public void noBtnClicked_quit()
    {
        quit_hide();
    }

    public void yesBtnClicked_quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Moves on to level selection only when the shown car is unlocked. For a locked car it stays
    /// in the garage and selects car 0 instead.
    /// </summary>
    public void nextBtnClicked_garaj()
    {
        if (GameManager.instance.getCarStatus(currentCarIndex) == 1)  // if currentCar is Unlocked then use that
        {
            selectedCar = totalCarsGamePlay[currentCarIndex];

            level_show();
            garaj_hide();
        }
        else{
            selectedCar = totalCarsGamePlay[0];
        }
    }

    /// <summary>
    /// The gear is read before SetParking so that resume can restore it; pause_show has already
    /// removed car control through timeScaleZero.
    /// </summary>
    public void pauseBtnClicked_gamePlay()
    {
        pause_show();

        if(RCCCarControllerV2.instance.reverseGear)
        {
            isForwardGear=false;
        }
        else{
            isForwardGear = true;
        }

        RCCCarControllerV2.instance.SetParking();
    }

    /// <summary>
    /// Changes no Time.timeScale; it only tells the controller to stop taking control input,
    /// passing 0.2f.
    /// </summary>
    public void timeScaleZero()
    {
        RCCCarControllerV2.instance.canControlFalse(0.2f);
    }
    /// <summary>
    /// Re-enables control only while the selected car is active, so panels hidden during loading or
    /// menus, when the car is off, leave control disabled.
    /// </summary>
    public void timeScaleOne()
    {
        if(selectedCar.activeSelf)
        RCCCarControllerV2.instance.canControlTrue(0);
    }

    /// <summary>
    /// GameManager.purchaseCar decides the outcome using the price from getCarPrice. When it fails,
    /// the coin purchase panel opens over the garage.
    /// </summary>
    public void purchaseCarBtnClicked_Garaj()
    {
        if (GameManager.instance.purchaseCar(currentCarIndex, GameManager.instance.getCarPrice(currentCarIndex)))  // transaction is successful, so make lock obj False
        {
            carLockObj.SetActive(false);   
        }
        else 
        {
            coinPurchase_show();
        }
    }

    public void carPurchaseLockObj_false()
    {
        carLockObj.SetActive(false);
    }


    /// <summary>
    /// Shows the price for currentCarIndex, so call it after the index changes.
    /// </summary>
    public void setCarPrice()
    {
        carPrice.text = GameManager.instance.getCarPrice(currentCarIndex).ToString();
    }

    /// <summary>
    /// Clears CheckPoint_Trigger.triggerAvailable each time the menu appears.
    /// </summary>
    public void mainMenu_show()
    {
        mainMenu_Panel.SetActive(true);

        CheckPoint_Trigger.triggerAvailable = false;
    }

    /// <summary>
    /// Hiding the menu also removes every native ad.
    /// </summary>
    public void mainMenu_hide()
    {
        mainMenu_Panel.SetActive(false);

        AdsManager.Instance.nativeDestroyAll();
    }
    public void setting_show()
    {
        setting_Panel.SetActive(true);

        AdsManager.Instance.nativeDestroyAll();
    }

    public void setting_hide()
    {
        setting_Panel.SetActive(false);

        AdsManager.Instance.nativeDestroyAll();
    }

    /// <summary>
    /// Pause hides the HUD, the complete, fail and loading panels, and removes car control, then
    /// requests the pause ads. complete_Panel is switched off directly rather than through
    /// complete_hide, which would restore control and hide the banner requested below.
    /// </summary>
    public void pause_show()
    {
        pause_Panel.SetActive(true);
        gamePlay_hide();
        complete_Panel.SetActive(false);
        fail_hide();
        hideLoading();
        timeScaleZero();  
        AdsManager.Instance.Game_Pause_Ads();
        AdsManager.Instance.nativeaddLargeleft();
        AdsManager.Instance.ShowBannerAtTopright();
    }

    /// <summary>
    /// timeScaleOne runs first and restores control only when the car is active.
    /// </summary>
    public void pause_hide()
    {
        timeScaleOne();
        pause_Panel.SetActive(false);
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.nativeDestroyAll();

    }

    /// <summary>
    /// Turns on the rotating camera under the selected car, so the car needs a child named
    /// CameraRotate. The pause_hide call here can restore control through timeScaleOne while the
    /// car is active.
    /// </summary>
    public void fail_show()
    {
        fail_Panel.SetActive(true);

        complete_hide();
        pause_hide();
        gamePlay_hide();

        hideLoading();
        hideLoading();
        selectedCar.transform.FindChild("CameraRotate").gameObject.SetActive(true); 
        AdsManager.Instance.Level_Fail_Ads();
        AdsManager.Instance.ShowBannerAtTopright();
        AdsManager.Instance.nativeaddLargeleft();
    }

    /// <summary>
    /// Also switches off the CameraRotate child. gamePlay_show and showLoading call this even when
    /// no fail panel is open, so selectedCar needs that child every time.
    /// </summary>
    public void fail_hide()
    {
        fail_Panel.SetActive(false);
        timeScaleOne(); 
        selectedCar.transform.FindChild("CameraRotate").gameObject.SetActive(false);

        AdsManager.Instance.nativeDestroyAll();

    }

    /// <summary>
    /// Awards the level reward and unlocks the next level on every call, before the result ads are
    /// requested.
    /// </summary>
    public void complete_show()
    {
        complete_Panel.SetActive(true);

        fail_hide();
        pause_hide();
        gamePlay_hide();

        hideLoading();

        levelCompleteComparisionToUpgrade();

        AdsManager.Instance.Level_Complete_Ads();
        AdsManager.Instance.nativeaddLarge();
        AdsManager.Instance.ShowBannerAtTopLeft();
    }

    /// <summary>
    /// Besides hiding the panel, this restores control, turns off the rotating camera, asks
    /// UI_Controller to enable the last car camera and hides the banner. gamePlay_show calls it on
    /// every resume.
    /// </summary>
    public void complete_hide()
    {
        complete_Panel.SetActive(false);
        timeScaleOne(); 
        selectedCar.transform.FindChild("CameraRotate").gameObject.SetActive(false);
        UI_Controller.instance.enableLastCarCamera();
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.nativeDestroyAll();

    }

    public void credit_show()
    {
        credit.SetActive(true);
    }

    public void credit_hide()
    {
        credit.SetActive(false);
    }
    public void creditBtnClicked_mainMenu()
    {
        credit_show();
    }

    public void closeBtnClicked_credit()
    {
        credit_hide();
    }

    /// <summary>
    /// Writes the same total to every coin label, so all screens show one value.
    /// </summary>
    public void setCoinUpdateText(int score)
    {
        for (int i = 0; i < coinUpdateArr.Length; i++)
        {
            coinUpdateArr[i].text = score.ToString();
        }
    }

    public void closeBtnClicked_coinPurchase()
    {
        coinPurchase_hide();
    }

    public void buyCoinBtnClicked()
    {
        coinPurchase_show();
    }


    /// <summary>
    /// Refreshes the lock icons each time the panel opens, so levels unlocked since the last view
    /// show as open.
    /// </summary>
    public void level_show()
    {
        level_Selection_Panel.SetActive(true);

        levelBtnManage();
    }
    public void level_hide()
    {
        level_Selection_Panel.SetActive(false);
    }

    /// <summary>
    /// The garage is drawn through camera_UI_Render with the canvas in ScreenSpaceCamera mode.
    /// garaj_hide runs from many menu handlers and sets Overlay back, so the canvas returns to
    /// Overlay whenever another menu panel opens.
    /// </summary>
    public void garaj_show()
    {
        camera_UI_Render.SetActive(true);
        garaj_Panel.SetActive(true);
        GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        
    }
    public void garaj_hide()
    {
        camera_UI_Render.SetActive(false);
        garaj_Panel.SetActive(false);
        GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
    }

    /// <summary>
    /// Closes the other menu sub-panels, then requests AppLovin, banner and large native ads.
    /// </summary>
    public void quit_show()
    {
        quit_Panel.SetActive(true);

        level_hide();
        garaj_hide();
        setting_hide();
        inApp_hide();
        AdsManager.Instance.ShowAppLovin() ;
        AdsManager.Instance.ShowBannerAtTopLeft();
        AdsManager.Instance.nativeaddLarge();
    }
    public void quit_hide()
    {
        quit_Panel.SetActive(false);
    }

    /// <summary>
    /// Hides every overlay panel while the HUD comes back. These hides each run timeScaleOne and
    /// nativeDestroyAll, and complete_hide also hides the banner.
    /// </summary>
    public void gamePlay_show()
    {
        gamePlay_Canvas.SetActive(true);

        pause_hide();
        hideLoading();
        fail_hide();
        complete_hide();

        if(MoveCamera.instance != null)
            MoveCamera.instance.Enable_Touch();

        AdsManager.Instance.nativeDestroyAll();
    }
    /// <summary>
    /// Touch input on MoveCamera is switched off together with the HUD when that instance exists.
    /// </summary>
    public void gamePlay_hide()
    {
        gamePlay_Canvas.SetActive(false);

        if (MoveCamera.instance != null)
            MoveCamera.instance.Disable_Touch();
    }

    /// <summary>
    /// While the garage is open, the canvas is switched to Overlay for the coin panel; outside the
    /// garage, native ads are cleared instead.
    /// </summary>
    public void coinPurchase_show()
    {
        coinPurchase_Panel.SetActive(true);

        if (garaj_Panel.activeSelf)
        {
            GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;   // garaj_Panel toggling between two; because below two garaj Update conflcits
        }
        else AdsManager.Instance.nativeDestroyAll();
    }
    /// <summary>
    /// Reverses coinPurchase_show. It restores ScreenSpaceCamera inside the garage, or requests the
    /// large native ad again when a fail, complete or pause panel is behind.
    /// </summary>
    public void coinPurchase_hide()
    {
        coinPurchase_Panel.SetActive(false);

        if (garaj_Panel.activeSelf)
        {
            GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;   // garaj_Panel toggling between two; because below two garaj Update conflcits
        }

        else if (fail_Panel.activeSelf || complete_Panel.activeSelf || pause_Panel.activeSelf)
        {
            AdsManager.Instance.nativeaddLarge();
        }
    }


    /// <summary>
    /// Each time the panel opens it sets the anchoredPosition of the first child of its second
    /// child, so the panel needs that hierarchy.
    /// </summary>
    public void inApp_show()
    {
        inApp_Panel.SetActive(true);      

        inApp_Panel.transform.GetChild(1).transform.GetChild(0).GetComponent< RectTransform>().anchoredPosition = new Vector2(0, -300);

        AdsManager.Instance.nativeDestroyAll();
    }
    public void inApp_hide()
    {
        inApp_Panel.SetActive(false);
    }

    public void backBtnClicked_inAPP()
    {
        inApp_hide(); 
    }

    /// <summary>
    /// Same pattern as the other menu buttons: one sub-panel opens and the others close.
    /// </summary>
    public void inAppBtnClicked_mainMenu()
    {
        inApp_show();
        level_hide();
        garaj_hide();
        setting_hide();
        quit_hide();
    }

    /// <summary>
    /// Only hides menu panels; the gameplay canvas is not turned on here.
    /// </summary>
    public void hideMenu_showGamePlay()
    {
        mainMenu_hide();
        setting_hide();
        level_hide();

        garaj_hide();
        quit_hide();    
    }

    public void hideGamePlay_showMenu()
    {
        mainMenu_show();
        gamePlay_hide();
    }

    /// <summary>
    /// Uses the same level-to-array mapping as loadLevel. An index outside 0 to 24 hides nothing.
    /// </summary>
    public void hideCurrentEnviroment(int prevLevel)
    {
        switch (prevLevel)
        {
            case 0:
                for (int i = 0; i < Enviroment_L1.Length; i++)
                {
                    Enviroment_L1[i].SetActive(false);
                }
                break;
            case 1:
                for (int i = 0; i < Enviroment_L2.Length; i++)
                {
                    Enviroment_L2[i].SetActive(false);
                }
                break;

            case 2:
                for (int i = 0; i < Enviroment_L3.Length; i++)
                {
                    Enviroment_L3[i].SetActive(false);
                }
                break;


            case 3:
                for (int i = 0; i < Enviroment_L4.Length; i++)
                {
                    Enviroment_L4[i].SetActive(false);
                }
                break;

            case 4:
                for (int i = 0; i < Enviroment_L5.Length; i++)
                {
                    Enviroment_L5[i].SetActive(false);
                }
                break;

            case 5:
                for (int i = 0; i < Enviroment_L6.Length; i++)
                {
                    Enviroment_L6[i].SetActive(false);
                }
                break;

            case 6:
                for (int i = 0; i < Enviroment_L7.Length; i++)
                {
                    Enviroment_L7[i].SetActive(false);
                }
                break;

            case 7:
                for (int i = 0; i < Enviroment_L8.Length; i++)
                {
                    Enviroment_L8[i].SetActive(false);
                }
                break;

            case 8:
                for (int i = 0; i < Enviroment_L9.Length; i++)
                {
                    Enviroment_L9[i].SetActive(false);
                }
                break;

            case 9:
                for (int i = 0; i < Enviroment_L10.Length; i++)
                {
                    Enviroment_L10[i].SetActive(false);
                }
                break;

            case 10:
                for (int i = 0; i < Enviroment_L11.Length; i++)
                {
                    Enviroment_L11[i].SetActive(false);
                }
                break;

            case 11:
                for (int i = 0; i < Enviroment_L12.Length; i++)
                {
                    Enviroment_L12[i].SetActive(false);
                }
                break;

            case 12:
                for (int i = 0; i < Enviroment_L13.Length; i++)
                {
                    Enviroment_L13[i].SetActive(false);
                }
                break;

            case 13:
                for (int i = 0; i < Enviroment_L14.Length; i++)
                {
                    Enviroment_L14[i].SetActive(false);
                }
                break;

            case 14:
                for (int i = 0; i < Enviroment_L15.Length; i++)
                {
                    Enviroment_L15[i].SetActive(false);
                }
                break;

            case 15:
                for (int i = 0; i < Enviroment_L16.Length; i++)
                {
                    Enviroment_L16[i].SetActive(false);
                }
                break;

            case 16:
                for (int i = 0; i < Enviroment_L17.Length; i++)
                {
                    Enviroment_L17[i].SetActive(false);
                }
                break;

            case 17:
                for (int i = 0; i < Enviroment_L18.Length; i++)
                {
                    Enviroment_L18[i].SetActive(false);
                }
                break;

            case 18:
                for (int i = 0; i < Enviroment_L19.Length; i++)
                {
                    Enviroment_L19[i].SetActive(false);
                }
                break;

            case 19:
                for (int i = 0; i < Enviroment_L20.Length; i++)
                {
                    Enviroment_L20[i].SetActive(false);
                }
                break;

            case 20:
                for (int i = 0; i < Enviroment_L21.Length; i++)
                {
                    Enviroment_L21[i].SetActive(false);
                }
                break;

            case 21:
                for (int i = 0; i < Enviroment_L22.Length; i++)
                {
                    Enviroment_L22[i].SetActive(false);
                }
                break;

            case 22:
                for (int i = 0; i < Enviroment_L23.Length; i++)
                {
                    Enviroment_L23[i].SetActive(false);
                }
                break;

            case 23:
                for (int i = 0; i < Enviroment_L24.Length; i++)
                {
                    Enviroment_L24[i].SetActive(false);
                }
                break;

            case 24:
                for (int i = 0; i < Enviroment_L25.Length; i++)
                {
                    Enviroment_L25[i].SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Turns off every start and end marker, so loadLevel can enable just the current pair.
    /// </summary>
    void removeStarting_EndingPoint()
    {
        for (int i = 0; i < startingPoint.Length; i++)
        {
            startingPoint[i].gameObject.SetActive(false);
            endingPoint[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The reward from GameManager.levelCompleteReward is added through GameManager's coroutine
    /// helper, and level currentLevel + 1 is unlocked (finishing index 3 unlocks 4).
    /// </summary>
    public void levelCompleteComparisionToUpgrade()
    {
        GameManager.instance.callIEnumeratorForCoinsADD(GameManager.instance.levelCompleteReward());

        GameManager.instance.setLevelUnlock(GameManager.currentLevel + 1);
    }


    /// <summary>
    /// Only removes lock icons and never shows them again. It starts at 1, so button 0 keeps
    /// whatever state it has in the scene.
    /// </summary>
    void levelBtnManage()
    {
        for (int i = 1; i < levelBtns.Length; i++)
                {
                    if (GameManager.instance.getLevelStatus(i) == 1) // levelStatusLock = 0, levelStatueUnlock = 1
                    {
                         levelBtns[i].gameObject.transform.FindChild("lock").gameObject.SetActive(false);  
                    }
                }
        }

    /// <summary>
    /// Switches to the car's CameraRotate child and has UI_Controller disable all car cameras.
    /// </summary>
    public void showRotatingCamera()
    {
        selectedCar.transform.FindChild("CameraRotate").gameObject.SetActive(true);
        UI_Controller.instance.disableAllCarCamera();
    }
    /// <summary>
    /// Counts i from 0 to 100 inclusive and waits timeForDelay before each step. That is 101 waits,
    /// so at 0.05 s the bar takes about 5.05 s of scaled time. After that it acts on
    /// funcCallingName, and it always hides the loading panel, even for a name it does not match.
    /// </summary>
    IEnumerator loading(float timeForDelay , string funcCallingName, int level)
    {
        int i = 0;
        while(i<=100)
        { 
            yield return new WaitForSeconds(timeForDelay);
            loadingText.text = "Loading... (" + i + "%)";
            loadingSlider.value = i;
            i++;
        }

        // The level >= 0 check keeps the -1 passed by the menu routes out of loadLevel. The level
        // is set up before the music changes.
        if (funcCallingName == "loadLevel" && level>=0)
        {
            loadLevel(level);
            sound_Manager.instance.gamePlay_Music_Play();
        }

        else if (funcCallingName == "mainMenu_pause")
        {
            mainMenuBtnClickedWithLoading_pause();
            sound_Manager.instance.mainMenu_Music_Play();
        }
        else if (funcCallingName == "mainMenu_complete")
        {
            mainMenuBtnClickedWithLoading_complete();
            sound_Manager.instance.mainMenu_Music_Play();
        }
        else if (funcCallingName == "mainMenu_fail")
        {
            mainMenuBtnClickedWithLoading_fail();
            sound_Manager.instance.mainMenu_Music_Play();
        }

        hideLoading();
    }

    /// <summary>
    /// Resets the bar before the panel appears, so it opens at 0%. It hides the fail, complete and
    /// pause panels, the car and the HUD, then starts the coroutine; addShow adds interstitial,
    /// banner and native ad requests.
    /// </summary>
    public void showLoading(string funcCallingName, int level , bool addShow)
    {
        loadingSlider.value = 0;
        loadingText.text = "Loading... (0%)";
        loading_Panel.SetActive(true);

        fail_hide();
        // complete_Panel is hidden directly here; complete_hide would also enable the last car
        // camera and hide the banner requested below.
        complete_Panel.SetActive(false);
        pause_hide();  
        selectedCar.SetActive(false);
        gamePlay_hide();

        StartCoroutine(loading(0.05f, funcCallingName , level));

        if (addShow)
        {
            AdsManager.Instance.ShowInterstitial();
            AdsManager.Instance.ShowBannerAtTopLeft();
            AdsManager.Instance.nativeaddLarge();
        }
    }

    public void hideLoading()
    {
        loading_Panel.SetActive(false);
    }

    // Unity Ads Start..............
    public void Show_Rewarded_Video()
    {

    }
    /// <summary>
    /// Writes a status message and its color to the rewarded-video label.
    /// </summary>
    public void updateStatus_rewarded_status(string status , Color color)
    {
        rewarded_status.text = status;
        rewarded_status.color = color;
    }
    // Unity Ads End..................

    public bool statusOfActive_coinPanel()
    {
        // Reports whether the coin purchase panel is currently on.
        if (coinPurchase_Panel.activeSelf)
        {
            return true;
        }
        else return false;
    }
}
