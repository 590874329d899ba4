/*
 * Runs the menus and the pause screen. Update mirrors the saved "Music" flag into the sound icons
 * and the global audio pause. It also swaps the touch controls for the menu button whenever time
 * is frozen. Button handlers pause and resume, restart, quit, toggle sound, start a new game and
 * step through levels. Along the way they save a checkpoint number under "LoadCat", which
 * ResumeGame later turns back into a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class InMenu : MonoBehaviour {
	public GameObject SoundOn;
	public GameObject SoundOFF;
	public GameObject ButRight;
	public GameObject ButLeft;
	public GameObject ButJump;
	public GameObject ButPause;
	public GameObject ButImage;
	public GameObject ButInmenu;
	public static int music;
	public static int loadCat;
	void Update () {
		// The flag is read from PlayerPrefs every frame, so Sound and SoundOff take effect on the
		// next frame. A missing key reads 0, which means muted, and any value other than 0 or 1
		// changes nothing.
		music = PlayerPrefs.GetInt ("Music");
		if (music == 0) {
			SoundOn.SetActive (false);
			SoundOFF.SetActive (true);
			AudioListener.pause = true;
		}
		if (music == 1) {
			SoundOn.SetActive (true);
			SoundOFF.SetActive (false);
			AudioListener.pause = false;
		}
		// This catches freezes that did not come through Pause, such as the ad pause in
		// CharacterControllerScript.
		if (Time.timeScale == 0) {
			ButRight.SetActive (false);
			ButLeft.SetActive (false);
			ButJump.SetActive (false);
			ButPause.SetActive (false);
			ButImage.SetActive (false);
			ButInmenu.SetActive (true);
		}
	}
	/// <summary>
	/// Freezing time stops physics and scaled timers; the on-screen controls are hidden and only
	/// the menu button stays visible.
	/// </summary>
	public void Pause () {
		Time.timeScale = 0;
		ButRight.SetActive (false);
		ButLeft.SetActive (false);
		ButJump.SetActive (false);
		ButPause.SetActive (false);
		ButImage.SetActive (false);
		ButInmenu.SetActive (true);
	}
	/// <summary>
	/// Restores time and brings back exactly the controls that Pause hid.
	/// </summary>
	public void Resume () {
		Time.timeScale = 1;
		ButRight.SetActive (true);
		ButLeft.SetActive (true);
		ButJump.SetActive (true);
		ButPause.SetActive (true);
		ButImage.SetActive (true);
		ButInmenu.SetActive (false);
	}

	public void Exit () {
		Application.Quit ();
	}
	public void Restart () {
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
		// Time.timeScale is global and outlives the scene load, so it must be reset here or the
		// reloaded level stays frozen.
		Time.timeScale = 1;
	}
	public void Sound () {
		music = 1;
		PlayerPrefs.SetInt ("Music", music);
	}
	public void SoundOff () {
		music = 0;
		PlayerPrefs.SetInt ("Music", music);
	}
	public void ResumeGame () {
		// Only the even values 2 to 30 map to scenes. 0, which is read before any checkpoint is
		// saved, or any other number loads nothing.
		loadCat = PlayerPrefs.GetInt ("LoadCat");
		if (loadCat == 2) {
			SceneManager.LoadScene ("Level2");
		}
		if (loadCat == 4) {
			SceneManager.LoadScene ("Level4");
		}
		if (loadCat == 6) {
			SceneManager.LoadScene ("Level6");
		}
		if (loadCat == 8) {
			SceneManager.LoadScene ("Level8");
		}
		if (loadCat == 10) {
			SceneManager.LoadScene ("Level10");
		}
		if (loadCat == 12) {
			SceneManager.LoadScene ("Level12");
		}
		if (loadCat == 14) {
			SceneManager.LoadScene ("Level14");
		}
		if (loadCat == 16) {
			SceneManager.LoadScene ("Level16");
		}
		if (loadCat == 18) {
			SceneManager.LoadScene ("Level18");
		}
		if (loadCat == 20) {
			SceneManager.LoadScene ("Level20");
		}
		if (loadCat == 22) {
			SceneManager.LoadScene ("Level22");
		}
		if (loadCat == 24) {
			SceneManager.LoadScene ("Level24");
		}
		if (loadCat == 26) {
			SceneManager.LoadScene ("Level26");
		}
		if (loadCat == 28) {
			SceneManager.LoadScene ("Level28");
		}
		if (loadCat == 30) {
			SceneManager.LoadScene ("Level30");
		}
	}
	/// <summary>
	/// Starts at Level1 without touching the saved checkpoint.
	/// </summary>
	public void NewGame () {
		SceneManager.LoadScene ("Level1");
	}
	public void Full () {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.game");
	}
	/// <summary>
	/// Checkpoints are saved only on the even levels. Handlers named for an even level load the
	/// next, odd level without saving.
	/// </summary>
	public void Meow () {
		// Uses the same save-then-load pattern as the odd Level handlers, writing checkpoint 2.
		loadCat = 2;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level2");
	}
	public void Level1 () {
		// Loads Level1 itself, like NewGame, rather than the next level.
		SceneManager.LoadScene ("Level1");
	}
	/// <summary>
	/// From here on, each LevelN loads level N+1, and odd N also saves N+1. For example, Level7
	/// stores 8 and loads Level8, so ResumeGame later reopens Level8, while Level8 only loads
	/// Level9.
	/// </summary>
	public void Level2 () {
		SceneManager.LoadScene ("Level3");
	}
	public void Level3 () {
		loadCat = 4;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level4");
	}
	public void Level4 () {
		SceneManager.LoadScene ("Level5");
	}
	public void Level5 () {
		loadCat = 6;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level6");
	}
	public void Level6 () {
		SceneManager.LoadScene ("Level7");
	}
	public void Level7 () {
		loadCat = 8;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level8");
	}
	public void Level8 () {
		SceneManager.LoadScene ("Level9");
	}
	public void Level9 () {
		loadCat = 10;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level10");
	}
	public void Level10 () {
		SceneManager.LoadScene ("Level11");
	}
	public void Level11 () {
		loadCat = 12;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level12");
	}
	public void Level12 () {
		SceneManager.LoadScene ("Level13");
	}
	public void Level13 () {
		loadCat = 14;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level14");
	}
	public void Level14 () {
		SceneManager.LoadScene ("Level15");
	}
	public void Level15 () {
		loadCat = 16;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level16");
	}
	public void Level16 () {
		SceneManager.LoadScene ("Level17");
	}
	public void Level17 () {
		loadCat = 18;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level18");
	}
	public void Level18 () {
		SceneManager.LoadScene ("Level19");
	}
	public void Level19 () {
		loadCat = 20;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level20");
	}
	public void Level20 () {
		SceneManager.LoadScene ("Level21");
	}
	public void Level21 () {
		loadCat = 22;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level22");
	}
	public void Level22 () {
		SceneManager.LoadScene ("Level23");
	}
	public void Level23 () {
		loadCat = 24;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level24");
	}
	public void Level24 () {
		SceneManager.LoadScene ("Level25");
	}
	public void Level25 () {
		loadCat = 26;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level26");
	}
	public void Level26 () {
		SceneManager.LoadScene ("Level27");
	}
	public void Level27 () {
		loadCat = 28;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level28");
	}
	public void Level28 () {
		SceneManager.LoadScene ("Level29");
	}
	public void Level29 () {
		loadCat = 30;
		PlayerPrefs.SetInt ("LoadCat", loadCat);
		SceneManager.LoadScene ("Level30");
	}
}
