/*
 * Drives one level button on the selection screen and, when it is tapped, saves that level's
 * settings to PlayerPrefs for the gameplay scene. A level counts as unlocked when
 * GameConstants.levelNumber plus its number holds 1. Its stars are stored under
 * GameConstants.levelStar plus the number. playAnimations draws the button from these keys and
 * wires selectLevel to its click.
 */
using UnityEngine;
using UnityEngine.UI;


public class Level : MonoBehaviour
{
	[Header ("Managers")]
	public LevelManager levelManager;
	[Header ("GameObjects")]
	public GameObject starParent;
	public GameObject text;
	[Header ("Variables")]
	public int levelNumber;
	public int targetCustomer;
	public int levelTime;
	public int levelCoins;
	public int stars;
	public int totalCustomers;
	public int numberOfDataToGP;
	public int timeOfCustomer;
	[Header ("UI Stuff")]
	public Sprite star;
	public Image[] starsImage;
	public Sprite completeLevelStone;
	public Sprite unlockLevelStone;
	public bool isATMScen;

	void Start ()
	{

	}

	public void playAnimations ()
	{
		// Level 1 is marked unlocked on every call, so a fresh install always has one playable
		// level.
		PlayerPrefs.SetInt (GameConstants.levelNumber + 1, 1);
		if (PlayerPrefs.GetInt (GameConstants.levelNumber + levelNumber, 0) == 1) {
			text.SetActive (true);
			int starNumber = PlayerPrefs.GetInt (GameConstants.levelStar + levelNumber, 0);
			starParent.SetActive (true);
			// starsImage needs at least as many entries as the saved star count.
			for (int i = 0; i < starNumber; i++) {
				starsImage [i].sprite = star;
			}
			// An unlocked level whose successor is still locked gets the unlockLevelStone look;
			// one whose successor is open gets completeLevelStone. With levels 1 to 3 unlocked,
			// level 3 shows unlockLevelStone and levels 1 and 2 show completeLevelStone.
			if (PlayerPrefs.GetInt (GameConstants.levelNumber + (levelNumber + 1), 0) != 1) {
				text.GetComponent<Text> ().color = Color.white;
				text.GetComponent<Outline> ().effectColor = Color.black;
				transform.GetComponent<Image> ().sprite = unlockLevelStone;
			} else {
				text.GetComponent<Text> ().color = Color.blue;
				text.GetComponent<Outline> ().effectColor = Color.white;
				transform.GetComponent<Image> ().sprite = completeLevelStone;
			}
			transform.GetComponent<Button> ().enabled = true;
		} else {
			// Locked levels get gray text and hidden stars, and their Button is not enabled here.
			text.SetActive (true);
			text.GetComponent<Text> ().color = Color.gray;
			starParent.SetActive (false);
		}

		text.GetComponent<Text> ().text = levelNumber.ToString ();
		// The listener from an earlier call is removed first, so one tap runs selectLevel once.
		transform.GetComponent<Button> ().onClick.RemoveListener (selectLevel);
		transform.GetComponent<Button> ().onClick.AddListener (selectLevel);
	}

	public void selectLevel ()
	{
		ConsoliGSSUtills.hideBanner ();
		SoundManager.instance.buttonsSound (1.0f);
		// The level is stored zero-based, so level 5 saves 4.
		PlayerPrefs.SetInt (GameConstants.selectedLevelNumber, (levelNumber - 1));
		PlayerPrefs.SetInt (GameConstants.selectedLevelTime, levelTime);
		PlayerPrefs.SetInt (GameConstants.selectedLevelTotalCustomers, totalCustomers);
		PlayerPrefs.SetInt (GameConstants.selectedLevelTargetCustomers, targetCustomer);
		PlayerPrefs.SetInt (GameConstants.numberForGiveDataToGP, numberOfDataToGP);
		PlayerPrefs.SetInt (GameConstants.timeOfCustomer, timeOfCustomer);
		// isATMScen levels load through LoadingScreen(1); all others use LoadingScreen(2).
		if (isATMScen) {
			levelManager.LoadingScreen (1);
		} else {
			levelManager.LoadingScreen (2);
		}
	}


}
