/*
 * Drives two audio sources, sound for one-shot effects and music for tracks, and keeps the volumes
 * in statics that Start copies onto a new scene's sources before starting the menu music. The
 * volume setters update both the static and the live source.
 */
using UnityEngine;

/// <summary>
/// Plays the sounds and the music. The volumes are static, so they outlast scene loads.
/// </summary>
public class sound_Manager : MonoBehaviour {

	public static sound_Manager instance;
	public static float soundVol = 1;
	public static float musicVol = 1;

	[HideInInspector]
	public AudioSource sound;
	[HideInInspector]
	public AudioSource music;
	[HideInInspector]
	public AudioClip coinSound;
	[HideInInspector]
	public AudioClip startEnginSound;
	[HideInInspector]
	public AudioClip mainMenu_Music;
	[HideInInspector]
	public AudioClip gamePlay_Music;

	void Awake()
	{
		instance = this;
	}
	void Start()
	{
		sound.volume = soundVol;
		music.volume = musicVol;
		mainMenu_Music_Play ();
	}

	public void soundVolChange(float vol)
	{
		soundVol = vol;
		sound.volume = vol;
	}
	public void musicVolChange(float vol)
	{
		musicVol = vol;
		music.volume = vol;
	}

	public void coinSound_play()
	{
		sound.PlayOneShot (coinSound);
	}
	public void startEnginSound_play()
	{
		sound.PlayOneShot (startEnginSound);
	}

	public void mainMenu_Music_Play()
	{
		// Setting the clip and then calling Play switches the music source to the new track.
		music.clip = mainMenu_Music;
		music.Play ();
	}
	public void gamePlay_Music_Play()
	{
		music.clip = gamePlay_Music;
		music.Play ();
	}
}
