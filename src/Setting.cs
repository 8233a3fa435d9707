/*
 * A settings menu whose child buttons fan out to buttonPositions and collapse back to the menu's
 * own position. statusSettings records whether the menu is open. Toggling sound or music flips a
 * flag saved in PlayerPrefs, where 1 means on and is also the default. It swaps the icon and
 * closes the menu. sendButtonsBack tweens each child home and deactivates it after the 0.3 s
 * tween, unless the menu has been opened again by then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour {

    //===============================GameObject
    [Header("GameObject")]
    public GameObject[] buttonPositions;

    //===============================UI Stuff
    [Header("UI Stuff")]
    public Sprite[] soundImages;
    public Sprite[] musicImages;
    public Image soundImage;
    public Image musicImage;

    [Header("Other Variables")]
    public bool statusSettings;



    // Use this for initialization
    void Start()
    {
        // Sprite index 0 means on and index 1 means off. A missing key counts as on.
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundImage.sprite = soundImages[0];
        }
        else
        {
            soundImage.sprite = soundImages[1];
        }
        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            musicImage.sprite = musicImages[0];
        }
        else
        {
            musicImage.sprite = musicImages[1];
        }
    }
    public void clickOnSoundToggle()
    {
        SoundManager.instance.buttonsSound(1);
        // The saved flag, not the sprite, decides the new state. The sound toggle only stores it,
        // while the music toggle below also stops or starts playback.
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            soundImage.sprite = soundImages[1];
            PlayerPrefs.SetInt(GameConstants.soundStatus, 0);
        }
        else
        {
            soundImage.sprite = soundImages[0];
            PlayerPrefs.SetInt(GameConstants.soundStatus, 1);
            
        }
        statusSettings = false;
        sendButtonsBack();
    }
    public void clickOnMusicToggle()
    {
        SoundManager.instance.buttonsSound(1);
        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            musicImage.sprite = musicImages[1];
            // Playback stops before the off flag is saved. When turning music on, the flag is
            // saved before playMusic is called.
            SoundManager.instance.stopMusic();
            PlayerPrefs.SetInt(GameConstants.musicStatus, 0);
        }
        else
        {
            musicImage.sprite = musicImages[0];
            PlayerPrefs.SetInt(GameConstants.musicStatus, 1);
            SoundManager.instance.playMusic();
        }
        statusSettings = false;
        sendButtonsBack();
    }
    public void clickOnSettingButton()
    {
        SoundManager.instance.buttonsSound(1);
        if (!statusSettings)
        {
            statusSettings = true;
            // Child i moves to buttonPositions[i], so there must be at least as many positions as
            // children.
            for (int i = 0; i < transform.childCount; i++)
            {
                // Children are activated before they move, so they are visible while they slide
                // out.
                transform.GetChild(i).gameObject.SetActive(true);
                LeanTween.move(transform.GetChild(i).gameObject, buttonPositions[i].transform.position, 0.3f);
            }
        }
        else
        {
            statusSettings = false;
            sendButtonsBack();

        }
    }
    public void sendButtonsBack()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            LeanTween.move(transform.GetChild(i).gameObject, transform.position, 0.3f);
            // One delayed deactivation coroutine runs per child and lasts as long as its tween.
            StartCoroutine(doOffButtons(transform.GetChild(i).gameObject));
        }
    }
    IEnumerator doOffButtons(GameObject button)
    {
        yield return new WaitForSeconds(0.3f);
        // Settings reopened meanwhile keep their buttons.
        if (!statusSettings)
            button.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
		
	}
}
