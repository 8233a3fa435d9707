/*
 * Shows the level result dialogues, saves progress to PlayerPrefs and handles the follow-up
 * buttons and ads. Each branch checks gameManager first and falls back to atmGameManager for the
 * level number, so one of them must be set. levelCompleted and levelFailed slide a dialogue in,
 * and only after that tween ends do they start the coin count-ups. The coin count ends in callAd;
 * on failure the score count also freezes time 7 seconds later. A rewarded-video completion event
 * calls giveRewardOnVideo, which uses checkForWatchVideo and isLevelFailed to grant coins or move
 * to the next level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameComplete : MonoBehaviour
{
	[Header ("Managers")]
	public GameManager gameManager;
	public ATMGameManager atmGameManager;
	[Header ("GameObjects")]
	public GameObject levelCompleteDialogue;
	public GameObject levelFailDialogue;
	public GameObject newPosition;
	public GameObject WatchVedioButton;
	[Header ("UI Stuff")]
	public Image[] starsImages;
	public Sprite star;
	public Text[] totalCoinsText;
	public Text[] customersText;
	public Animation levelCompleteAnim;
	[Header ("Particles")]
	public ParticleSystem starsParticles;
	[Header ("Other Variables")]
	public int isLevelFailed;

	void Start ()
	{
		// Subscribing in Start and unsubscribing in OnDestroy keeps the static event from calling
		// into a destroyed component.
		ConsoliAds.onRewardedVideoAdCompletedEvent += giveRewardOnVideo;
	}

	void OnDestroy ()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= giveRewardOnVideo;
	} 

	public void levelCompleted (int stars)
	{
		SoundManager.instance.stopMusic ();
		SoundManager.instance.levelCompleteSound (1.0f);
		if (gameManager != null) {
			// Stars are stored per level under levelStar plus the level number; whichever manager
			// is set supplies that number. A replay keeps the better count.
			PlayerPrefs.SetInt (GameConstants.levelStar + gameManager.levelNumber, Mathf.Max (stars, PlayerPrefs.GetInt (GameConstants.levelStar + gameManager.levelNumber, 0)));
		} else {
			PlayerPrefs.SetInt (GameConstants.levelStar + atmGameManager.levelNumber, Mathf.Max (stars, PlayerPrefs.GetInt (GameConstants.levelStar + atmGameManager.levelNumber, 0)));
		}
		levelCompleteDialogue.transform.parent.gameObject.SetActive (true);				
		LeanTween.moveY (levelCompleteDialogue, newPosition.transform.position.y, 0.3f).setOnComplete (delegate() {
			// starsImages needs at least stars entries. For example, stars = 2 gives the first two
			// images the filled sprite and leaves the rest as they are.
			for (int i = 0; i < stars; i++) {
				starsImages [i].sprite = star;
			}
			levelCompleteAnim.Play ();
			StartCoroutine (playStarsAnimation ());		 
			StartCoroutine (countTotalCoins ());
		});

		if (gameManager != null) {
			ConsoliGSSUtills.logScreen ("Level " + gameManager.levelNumber + " Completed");
		} else {
			ConsoliGSSUtills.logScreen ("Level " + atmGameManager.levelNumber + " Completed");
		}
		// A completion resets the consecutive-fail value to 0, and levelFailed sets it to 1.
		PlayerPrefs.SetInt ("LevelFailedConsegtive", 0);
	}

	IEnumerator playStarsAnimation ()
	{
		// This wait starts after the 0.3-second dialogue tween, so the star animations begin 1.5
		// seconds after levelCompleted.
		yield return new WaitForSeconds (1.2f);
		for (int i = 0; i < starsImages.Length; i++) {
			starsImages [i].GetComponent<Animation> ().Play ();
		}
	}

	public void levelFailed ()
	{      
		SoundManager.instance.stopMusic ();
		SoundManager.instance.levelFailSound (1.0f);
		if (gameManager != null) {
			PlayerPrefs.SetInt (GameConstants.levelStar + gameManager.levelNumber, PlayerPrefs.GetInt (GameConstants.levelStar + gameManager.levelNumber, 0));
		} else {
			PlayerPrefs.SetInt (GameConstants.levelStar + atmGameManager.levelNumber, PlayerPrefs.GetInt (GameConstants.levelStar + atmGameManager.levelNumber, 0));
		}			
		levelFailDialogue.transform.parent.gameObject.SetActive (true);				
		LeanTween.moveY (levelFailDialogue, newPosition.transform.position.y, 0.3f).setOnComplete (delegate() {
			StartCoroutine (countTotalCoins ());
			StartCoroutine (countTotalScore ());
		});
		int levelFailedConsegtive = PlayerPrefs.GetInt ("LevelFailedConsegtive", 0);
		levelFailedConsegtive = 1;
		PlayerPrefs.SetInt ("LevelFailedConsegtive", levelFailedConsegtive);
		if (gameManager != null) {
			ConsoliGSSUtills.logScreen ("Level " + gameManager.levelNumber + " failed");
		} else {
			ConsoliGSSUtills.logScreen ("Level " + atmGameManager.levelNumber + " failed");
		}
	}

	IEnumerator countTotalCoins ()
	{
		int coins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);
		// About 20 steps of 0.05 seconds each show a random number below the saved total, roughly
		// one second of flicker. With 0 coins, Random.Range(0, 0) returns 0.
		for (float i = 1.0f; i > 0.0f; i -= 0.05f) {
			SoundManager.instance.coinsCountSound (0.5f);
			int randomNumber = Random.Range (0, coins);
			totalCoinsText [0].text = randomNumber.ToString ();
			totalCoinsText [1].text = randomNumber.ToString ();
			yield return new WaitForSeconds (0.05f);
		}
		// callAd runs once per count-up, just before the real total replaces the random one.
		callAd ();
		totalCoinsText [0].text = coins.ToString ();
		totalCoinsText [1].text = coins.ToString ();
	}

	IEnumerator countTotalScore ()
	{
		int score = PlayerPrefs.GetInt (GameConstants.totalScore, 0);
		Debug.Log ("Total Score" + score);
		if (score > 0) {
			for (float i = 1.0f; i > 0.0f; i -= 0.05f) {
				SoundManager.instance.coinsCountSound (0.3f);
				int randomNumber = Random.Range (0, score);
				yield return new WaitForSeconds (0.05f);
			}
		}
		// Reached whether or not score is positive. With score 0 the sound loop is skipped and
		// time freezes 7 seconds after the count starts.
		StartCoroutine(stopGame(7));
	}

	/// <summary>
	/// Trace from a counter of 0: the calls store 1, then 2. The third call sees 2, shows the rate
	/// dialogue and stores 1. From then on it shows on every second call.
	/// </summary>
	public bool callRatingDialogue ()
	{
		int dialogueCounter = PlayerPrefs.GetInt(GameConstants.dialogueCounter, 0);
		if (dialogueCounter == 2) {
			gameManager.callRateDialogue ();
			dialogueCounter = 0;
			dialogueCounter++;
			PlayerPrefs.SetInt (GameConstants.dialogueCounter, dialogueCounter);
			return true;
		} else {
			dialogueCounter++;
			PlayerPrefs.SetInt (GameConstants.dialogueCounter, dialogueCounter);
			return false;
		}
	}

	IEnumerator stopGame(int wait)
	{
		yield return new WaitForSeconds(wait);
		// Time.timeScale 0 stops scaled-time tweens and waits. Replay, Home and Next all pass
		// through commonThings, which sets the scale back to 1 before loading a scene.
		Time.timeScale = 0.0f;
	}

	public void callAd ()
	{
		// The counter defaults to 1, so the first call stores 2 with no ad. The next call shows
		// showAd(2) and stores 1, giving one ad every second call.
		int adCounter = PlayerPrefs.GetInt ("AdCounter", 1);
		if (adCounter == 2) {
			ConsoliGSSUtills.logScreen ("GamePlay Ads Shown");
			ConsoliGSSUtills.showAd (2);  
			adCounter = 0;
		}
		adCounter++;
		PlayerPrefs.SetInt ("AdCounter", adCounter);
	}

	public void clickOnReplay ()
	{
		commonThings ("Replay Button Clicked From Game Complete");
		PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 1);
		Application.LoadLevel (0);
	}

	public void clickOnHome ()
	{
		commonThings ("Home Button Clicked From Game Complete");
		PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 0);
		ConsoliGSSUtills.showAd (1);
		Application.LoadLevel (0);
	}

	public void clickOnNext ()
	{
		commonThings ("Next Button Clicked From Game Complete");
		if (gameManager != null) {
			// Writing 1 under levelNumber plus the next number unlocks that level for
			// Level.playAnimations. No level beyond 40 is unlocked this way.
			if (gameManager.levelNumber != 40) {
				PlayerPrefs.SetInt (GameConstants.levelNumber + (gameManager.levelNumber + 1), 1);
			}
		} else {
			if (atmGameManager.levelNumber != 40) {
				PlayerPrefs.SetInt (GameConstants.levelNumber + (atmGameManager.levelNumber + 1), 1);
			}
		}
		PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 1);			  
		Application.LoadLevel (0);
	}

	public void clickOnWatch ()
	{
		// This tag tells giveRewardOnVideo which button started the video.
		GameConstants.checkForWatchVideo = "GameComplete";
		ConsoliGSSUtills.logScreen ("Rewarded Video Button Pressed from Game Complete Dialogue");
		SoundManager.instance.buttonsSound (1.0f);
		ConsoliGSSUtills.showRewardedVideo ();
	}

	public void calickOnSkipLevelWatchVedio ()
	{		
		ConsoliGSSUtills.logScreen("Level Skiped WatchVideo Button Clicked");
		SoundManager.instance.buttonsSound(1.0f);
		GameConstants.checkForWatchVideo = "SkipLevel";
		// With isLevelFailed at 1, the next reward callback runs clickOnNext, which unlocks the
		// next level and loads scene 0.
		isLevelFailed = 1;
		ConsoliGSSUtills.showRewardedVideo ();
	}

	public void commonThings (string text)
	{
		
		Time.timeScale = 1.0f;
		SoundManager.instance.buttonsSound (1.0f);
	}

	public void giveRewardOnVideo ()
	{
		Debug.Log ("In Game Complete giveRewardOnVideo");
		if (GameConstants.checkForWatchVideo == "GameComplete") {
			Debug.Log ("In Game Complete Watch Video");
			// The video reward adds 20 to the saved total. For example, 150 becomes 170, which is
			// shown in both texts and saved.
			int coins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);
			coins = coins + 20;
			totalCoinsText [0].text = coins.ToString ();
			totalCoinsText [1].text = coins.ToString ();
			SoundManager.instance.coinsCountSound (1.0f);
			Debug.Log (coins + " are total coins");
			PlayerPrefs.SetInt (GameConstants.totalCoins, coins);
		}
		if (isLevelFailed == 1) {
			clickOnNext ();
		}
	}
}
