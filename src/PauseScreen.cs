/*
 * Pause and settings overlay. Enabling it freezes game time and redraws every label; disabling
 * restores normal time. Buttons route through ButtonCliked by a string id, toggling audio mute,
 * language and the run timer option kept in StorageSystem, then redraw. UpdateUI switches between
 * a pause look and a settings look depending on whether the Start scene or the market is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class PauseScreen : MonoBehaviour
{
	public Color colorGreen;
	public Color colorRed;
	public Color colorYellow;
	public Color colorDisable;
	public Text title;
	public Text crystalsText;
	public Text bgmText;
	public Text sfxText;
	public Text languageText;
	public Text runTimerText;
	public Text runTimerDisabledText;
	public GameObject runTimerDisabledButton;
	public GameObject sideMenu;
	public GameObject crystalDisplay;
	public GameObject menuConfirmation;
	public GameObject BG;
	public Button btAchievements, btLeaderboards;

	void OnEnable ()
	{
		Audio.StopSteps();

		UpdateUI();

		// Time scale 0 freezes scaled time while open; OnDisable sets it back, so closing by any
		// path unpauses.
		Time.timeScale = 0;

		menuConfirmation.SetActive(false);

	}

	void OnDisable ()
	{
		Time.timeScale = 1;
	}

	public void ButtonCliked ( string id )
	{
		switch ( id)
		{
			case "BGM":
				Audio.ToggleMuteBGM();
				UpdateUI();
				break;
			case "SFX":
				Audio.ToggleMuteSFX();
				UpdateUI();
				break;
			case "LANG":
				Language.Change(-1);
				UpdateUI();
				break;
			case "TIMER":
				StorageSystem.SetOption(StorageSystem.Key.runTimer, !StorageSystem.IsOptionOn(StorageSystem.Key.runTimer) );
				// Shows or hides the on-screen timer at once; skipped when no GameManager exists.
				if ( GameManager.Instance ) GameManager.Instance.runTimer.transform.parent.gameObject.SetActive(StorageSystem.IsOptionOn(StorageSystem.Key.runTimer));
				UpdateUI();
				break;
			case "OK":
				gameObject.SetActive(false);
				break;
			case "MENU":
				menuConfirmation.SetActive(true);
				break;
		}

		// Every id, including unmatched ones, plays the select sound.
		Audio.PlaySFX("Menu_Select_Pick");
	}

	void UpdateUI()
	{
		sideMenu.SetActive(Application.loadedLevelName != "Start");
		crystalDisplay.SetActive(Application.loadedLevelName != "Start");

		// Reads Pause only when a GameManager exists outside the Start scene and the market is
		// hidden; otherwise Settings.
		title.text = Application.loadedLevelName == "Start" ? Language.Get("Settings") : ( GameManager.Instance && !GameManager.Instance.market.gameObject.activeInHierarchy ? Language.Get("Pause") : Language.Get("Settings") );

		if ( CharacterScript.Instance ) crystalsText.text = "" + CharacterScript.Instance.crystals;

		bgmText.text = Language.Get("BGM") + ": <color=#" 
			+ ColorToHex(Audio.BGM.mute ? colorRed : colorGreen) + ">"
			+ Language.Get(Audio.BGM.mute ? "OFF" : "ON") + "</color>";

		sfxText.text = Language.Get("SFX") + ": <color=#" 
			+ ColorToHex(Audio.SFX.mute ? colorRed : colorGreen) + ">" 
			+ Language.Get(Audio.SFX.mute ? "OFF" : "ON") + "</color>";

		languageText.text = Language.Get("Language") + ": <color=#" 
			+ ColorToHex(colorYellow) + ">" 
			+ Language.Get("LanguageName") + "</color>";

		runTimerText.text = Language.Get("RunTimer") + ": <color=#" 
			+ ColorToHex( StorageSystem.IsOptionOn(StorageSystem.Key.runTimer) ? colorGreen : colorRed) + ">" 
			+ Language.Get(StorageSystem.IsOptionOn(StorageSystem.Key.runTimer) ? "ON" : "OFF") + "</color>";

		// The timer option stays behind a disabled button until nCompletes is above 0.
		runTimerDisabledButton.SetActive ( StorageSystem.GetOption(StorageSystem.Key.nCompletes) <= 0 );

		if ( StorageSystem.GetOption(StorageSystem.Key.nCompletes) <= 0 )
		{
			runTimerDisabledText.text = Language.Get("RunTimer") + ": <color=#" 
			+ ColorToHex( colorDisable ) + ">" 
			+ Language.Get("OFF") + "</color>";
		}

		// The backdrop shows in the Start scene, with no GameManager, or over the market.
		BG.SetActive( Application.loadedLevelName == "Start" || GameManager.Instance == null || GameManager.Instance.market.gameObject.activeInHierarchy);
	}

	public void RestartGame ()
	{
		// Hides overlays and shows loading before wiping the save and reloading Play; deactivating
		// this object also restores time scale through OnDisable.
		GameManager.Instance.market.gameObject.SetActive(false);
		gameObject.SetActive(false);
		GameManager.Instance.loadingScreen.SetActive(true);
		StorageSystem.ResetSave();
		Application.LoadLevel("Play");
	}

	public void QuitGame ()
	{
		StorageSystem.Save(CharacterScript.Instance);
		GameManager.Instance.QuitGame();
	}

	/// <summary>
	/// Builds RRGGBB for rich-text color tags, dropping alpha. Color (1,0,0) converts to 255,0,0,
	/// giving FF0000.
	/// </summary>
	string ColorToHex ( Color32 color )
	{
		return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
	}
}
