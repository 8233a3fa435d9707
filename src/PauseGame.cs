/*
 * Slides a pause dialog in and out with LeanTween, and freezes game time once the slide-in has
 * finished. Resume, replay and home all go through doUnPauseGame. It restores the time scale,
 * slides the dialog to its hidden spot and then deactivates the dialog's parent. Replay and home
 * then load scene index 0, and replay first stores a flag for the level screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseGame : MonoBehaviour {

    //===============================Managers
    [Header("Managers")]
    public CashUIManager uiManager;


    //===============================GameObjects
    [Header("GameObjects")]
    public GameObject pauseDialogue;
    /// <summary>
    /// Index 0 is the shown position of the dialog and index 1 is its hidden position.
    /// </summary>
    public GameObject[] positionDialogue;

    public void clickOnPauseDialogue()
    {
        SoundManager.instance.buttonsSound(1);
        SoundManager.instance.popDownSound(1f);
        ConsoliGSSUtills.logScreen("Pause Button Clicked");
        ConsoliGSSUtills.showAd(3);
        // The parent must be active before the tween so that the dialog is visible while it slides
        // in.
        pauseDialogue.transform.parent.gameObject.SetActive(true);
        LeanTween.moveY(pauseDialogue, positionDialogue[0].transform.position.y, .3f).setOnComplete(() =>
        {
            SoundManager.instance.soundAudioSource.Stop();
            // Time is frozen in the completion callback, so the dialog finishes moving before the
            // game stops.
            Time.timeScale = 0;
        });
    }
    public void clickOnResumeButton()
    {
        doUnPauseGame("Resume Button clicked from Pause Menu");
    }
    public void clickOnReplayButton()
    {
        doUnPauseGame("Replay Button clicked from Pause Menu");
        // The flag is written before the reload so that scene 0 can read it when it starts.
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 1);
        // Application.LoadLevel(0) loads build index 0 right after the slide-out tween is started.
        Application.LoadLevel(0);
    }
    public void clickOnHomeButton()
    {
        ConsoliGSSUtills.showAd(1);
        doUnPauseGame("Home Button clicked from Pause Menu");
        Application.LoadLevel(0);
    }

    public void doUnPauseGame(string text)
    {
        // A slide-in still running is cancelled, so its callback cannot freeze time again.
        LeanTween.cancel(pauseDialogue);
        Time.timeScale = 1;
        ConsoliGSSUtills.logScreen(text);
        SoundManager.instance.buttonsSound(1);
        SoundManager.instance.popUpSound(1f);
        LeanTween.moveY(pauseDialogue, positionDialogue[1].transform.position.y, .3f).setOnComplete(() =>
        {
            pauseDialogue.transform.parent.gameObject.SetActive(false);
        });
    }
}
