/*
 * Runs the main menu: the first-run coin grant, the choice between menu and level selection, the
 * sound and music toggles, the settings fan-out, pop-up dialogues and the Escape exit dialogue.
 * Sound and music status live in PlayerPrefs and default to 1, meaning on. Dialogues slide to
 * dialoguePositions[0] to show and to dialoguePositions[1] to hide. Their parent is switched on
 * before the slide in and off after the slide out. toggleSettings records whether the settings
 * buttons are spread out, and the toggles and dialogue openers collapse them through
 * moveButtonsBack.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	[Header ("GameObjects")]
	public GameObject levelSelection;
	public GameObject settingsButtons;
	public GameObject exitDialogue;
	public GameObject playButtonPosition;
	public GameObject playButton;
	public GameObject[] buttonsPosition;
	public GameObject[] dialoguePositions;
	public GameObject shopDialogue;
	[Header ("UI Stuff")]
	public Image sound;
	public Image music;
	public Sprite[] soundImages;
	public Sprite[] musicImages;
	private int shopCounter;
	[Header ("Other Variables")]
	public bool toggleSettings;

	void Start () {
		// The 400-coin grant happens once; setting the flag makes every later start skip it.
		if (PlayerPrefs.GetInt (GameConstants.isCoinsGivenToUser, 0) == 0) {
			PlayerPrefs.SetInt (GameConstants.isCoinsGivenToUser, 1);
			PlayerPrefs.SetInt (GameConstants.totalCoins, 400);
		}
		// GameComplete sets this flag to 1 before reloading scene 0 for Replay and Next, so the
		// menu opens on level selection. The flag is reset right after it is read, so it applies
		// to one start only.
		if (PlayerPrefs.GetInt (GameConstants.shouldLevelScreenActive, 0) == 1) {
			levelSelection.SetActive (true);
			levelSelection.GetComponent<LevelManager> ().playAnimationsOfLevel ();
			gameObject.SetActive (false);
		} else {
			levelSelection.SetActive (false);
			gameObject.SetActive (true);
			StartCoroutine (movePlayButton (1.0f));
		}
		PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 0);

		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			// Sprite index 0 goes with status 1 and index 1 with status 0, for both sound and
			// music.
			sound.sprite = soundImages [0];
		} else {
			sound.sprite = soundImages [1];
		}

		if (PlayerPrefs.GetInt (GameConstants.musicStatus, 1) == 1) {
			music.sprite = musicImages [0];
		} else {
			music.sprite = musicImages [1];
		}

		SoundManager.instance.changeTrack (SoundManager.instance.mainMenuMusic);
		ConsoliGSSUtills.showBanner ();
	}

	IEnumerator movePlayButton (float time)
	{
		yield return new WaitForSeconds (time);
		SoundManager.instance.popUpSound (1.0f);
		// The play button slides in 1 second after the call and is enabled only after its
		// 0.3-second slide ends.
		LeanTween.move (playButton, playButtonPosition.transform.position, 0.3f);
		yield return new WaitForSeconds (0.3f);
		playButton.GetComponent<Button> ().enabled = true;
	}

	public void clickOnPlayButton ()
	{
		SoundManager.instance.buttonsSound (1.0f);
		ConsoliGSSUtills.logScreen ("Play Button Pressed");
		levelSelection.SetActive (true);
		gameObject.SetActive (false);
		levelSelection.GetComponent<LevelManager> ().playAnimationsOfLevel ();
		SoundManager.instance.changeTrack (SoundManager.instance.levelSelectionMusic);
		// shopCounter is not saved, so while this component lives the shop dialogue opens on every
		// fifth Play press.
		shopCounter++;
		if (shopCounter == 5) {
			clickOnAboutUsOrShop (shopDialogue);
			shopCounter = 0;
		}
	}

	public void clickOnSettingsButton ()
	{
		SoundManager.instance.buttonsSound (1.0f);
		if (!toggleSettings) {
			toggleSettings = true;
			SoundManager.instance.popUpSound (1.0f);
			// Child i slides to buttonsPosition[i], so buttonsPosition needs an entry for every
			// child.
			for (int i = 0; i < settingsButtons.transform.childCount; i++) {				
				settingsButtons.transform.GetChild (i).gameObject.SetActive (true);
				LeanTween.move (settingsButtons.transform.GetChild (i).gameObject, buttonsPosition [i].transform.position, 0.3f);
			}
		} else {
			moveButtonsBack ();
		}
	}

	void moveButtonsBack ()
	{
		SoundManager.instance.buttonsSound (1.0f);
		SoundManager.instance.popDownSound (1.0f);
		toggleSettings = false;
		for (int i = 0; i < settingsButtons.transform.childCount; i++) {			
			// Every child slides back to the settingsButtons position, and each active one is
			// hidden once its 0.3-second slide ends.
			LeanTween.move (settingsButtons.transform.GetChild (i).gameObject, settingsButtons.transform.position, 0.3f);
			if (settingsButtons.transform.GetChild (i).gameObject.activeSelf) {
				StartCoroutine (doOffObjects (settingsButtons.transform.GetChild (i).gameObject));
			}
		}
	}

	public void clickOnToggleSound ()
	{
		// Each toggle flips the saved status, swaps the sprite and collapses the settings buttons.
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			sound.sprite = soundImages [1];
			PlayerPrefs.SetInt (GameConstants.soundStatus, 0);
		} else {
			sound.sprite = soundImages [0];
			PlayerPrefs.SetInt (GameConstants.soundStatus, 1);
		}
		moveButtonsBack ();
	}

	public void clickOnToggleMusic ()
	{
		if (PlayerPrefs.GetInt (GameConstants.musicStatus, 1) == 1) {
			music.sprite = musicImages [1];
			PlayerPrefs.SetInt (GameConstants.musicStatus, 0);
			// The music toggle also stops or restarts playback right away, not only the saved
			// status.
			SoundManager.instance.stopMusic ();
		} else {
			music.sprite = musicImages [0];
			PlayerPrefs.SetInt (GameConstants.musicStatus, 1);
			SoundManager.instance.playMusic ();
		}
		moveButtonsBack ();
	}

	public void clickOnAboutUsOrShop (GameObject dialogue)
	{
		SoundManager.instance.buttonsSound (1.0f);
		SoundManager.instance.popDownSound (1.0f);
		// The parent is activated first, because a dialogue under an inactive parent would stay
		// hidden.
		dialogue.transform.parent.gameObject.SetActive (true);
		LeanTween.move (dialogue, dialoguePositions [0].transform.position, 0.3f);
		moveButtonsBack ();
	}

	public void clickOnCrossOfDialogues (GameObject dialogue)
	{
		SoundManager.instance.buttonsSound (1.0f);
		SoundManager.instance.popUpSound (1.0f);
		// The parent is deactivated only when the slide finishes, so the dialogue is seen moving
		// out.
		LeanTween.move (dialogue, dialoguePositions [1].transform.position, 0.3f).setOnComplete (delegate() {
			dialogue.transform.parent.gameObject.SetActive (false);
		});
	}

	public void clickOnLinkButtons (string link)
	{
		SoundManager.instance.buttonsSound(1.0f);
		Application.OpenURL (link);
	}

	IEnumerator doOffObjects (GameObject button)
	{
		yield return new WaitForSeconds (0.3f);
		// Settings reopened meanwhile keep their buttons.
		if (!toggleSettings)
			button.SetActive (false);
	}

	public void clickOnHomeButton ()
	{
		SoundManager.instance.changeTrack (SoundManager.instance.mainMenuMusic);
		SoundManager.instance.soundAudioSource.Stop ();
		SoundManager.instance.buttonsSound (1.0f);
		ConsoliGSSUtills.logScreen ("Home Button pressed from level Selection");
		ConsoliGSSUtills.showAd (1);
		gameObject.SetActive (true);
		// Going back from level selection replays the same 1-second play-button entrance as Start.
		StartCoroutine (movePlayButton (1.0f));
		levelSelection.SetActive (false);
		ConsoliGSSUtills.showBanner ();
	}

	void Update ()
	{
		// GetKeyDown fires once per press, so the dialogue and ad calls run once however long
		// Escape is held.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SoundManager.instance.buttonsSound(1.0f);
			ConsoliGSSUtills.logScreen ("Exit Ad Shown");
			exitDialogue.transform.parent.gameObject.SetActive (true);
			LeanTween.move (exitDialogue, dialoguePositions [0].transform.position, 0.3f);
			ConsoliGSSUtills.showAd(0);
		}
	}

	public void clickOnPlayOn ()
	{
		SoundManager.instance.buttonsSound(1.0f);
		// Closing the exit dialogue mirrors clickOnCrossOfDialogues: it slides out, then its
		// parent is hidden.
		LeanTween.move (exitDialogue, dialoguePositions [1].transform.position, 0.3f).setOnComplete (delegate() {
			exitDialogue.transform.parent.gameObject.SetActive (false);
		});
	}

	public void clickOnQuitButton ()
	{
		SoundManager.instance.buttonsSound(1.0f);
		Application.Quit ();
	}
}
