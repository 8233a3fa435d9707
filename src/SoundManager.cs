/*
 * Keeps one persistent audio player for the whole game and gives each game event its own method.
 * Awake puts the first instance in the static field and keeps it across scene loads, and other
 * components reach it through that field. Music goes through musicAudioSource and is gated by the
 * musicStatus preference. Each effect goes through soundAudioSource with PlayOneShot and is gated
 * by soundStatus. Methods backed by an array pick one clip at random on each call, and the rest
 * play one fixed clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [Header("Managers")]
    public static SoundManager instance;
	[Header("Audio Sources")]
	public AudioSource soundAudioSource;
    /// <summary>
    /// Only this source plays music, so changing its clip replaces whatever track was set.
    /// </summary>
    public AudioSource musicAudioSource;
    [Header("Tracks")]
	public AudioClip[] gamePlayMusic;
    public AudioClip mainMenuMusic;
    public AudioClip levelSelectionMusic;
    [Header("Game Complete Sounds")]
	public AudioClip[] levelComplete;
	public AudioClip[] levelFail;
    [Header("Pop Ups")]
    public AudioClip[] popUp;
    public AudioClip[] popDown;
    [Header("UI Sounds")]
	public AudioClip[] buttons;
	public AudioClip[] coinsAdd;
	public AudioClip coinsCount;
    public AudioClip coinsThrough;
    public AudioClip[] coinsSubtract;
    public AudioClip[] clock;
	public AudioClip[] customerEnter;
	public AudioClip[] customerLeave;
    public AudioClip[] sparkles;
    [Header("Game Play Sounds")]
    public AudioClip itemPick;
    public AudioClip[] itemPlaced;
    public AudioClip itemTap;
	public AudioClip[] itemUnlock;
    public AudioClip wrongPick;
	public AudioClip ovenDoorOpen;
    public AudioClip ovenDoorClose;

    /// <summary>
    /// Each single clip from here on is played by the one method named after it, except cashStack,
    /// which cashOutSound plays.
    /// </summary>
    public AudioClip typing;
    public AudioClip currencyNote;
    public AudioClip drawerOpen;
    public AudioClip reciptOut;
    public AudioClip purseOut;
    public AudioClip purseIn;
    public AudioClip ticketOut;
    public AudioClip footSteps;
    public AudioClip creditCardswip;
    public AudioClip creditCardOut;
    public AudioClip mobileOut;
    public AudioClip mobileSwip;
    public AudioClip stemp;
    public AudioClip calculatorType;
    public AudioClip tick;
    public AudioClip cashStack;
    [Header("Voice Overs")]
    public AudioClip[] maleWaiting;
    public AudioClip[] maleHappy;
    public AudioClip[] maleAngry;
    public AudioClip[] femaleWaiting;
    public AudioClip[] femaleHappy;
    public AudioClip[] femaleAngry;
    // Use this for initialization
    void Awake()
	{
		// The first instance to wake claims the static slot.
		if (instance == null)
		{
			instance = this;
		}
		// A copy built by a later load of the same scene is removed, so only one plays.
		else if (instance != this)
		{
			Destroy(gameObject);
			return;
		}
		// Only the instance that owns the slot gets here, because the duplicate branch returns
		// first. Without this the manager and its music would be torn down with the scene.
		DontDestroyOnLoad(gameObject);
	}

	public void playMusic()
	{
        // A missing musicStatus key reads as 1, so music is on until some other value is saved.
        if(PlayerPrefs.GetInt(GameConstants.musicStatus,1) == 1)
        {
			musicAudioSource.Play();
		}
	}

    /// <summary>
    /// When music is switched off the new clip is still stored, so a later playMusic call starts
    /// this track rather than the old one.
    /// </summary>
    public void changeTrack(AudioClip track)
    {
        musicAudioSource.clip = track;
        playMusic();
    }

	/// <summary>
	/// Stops whatever the musicStatus preference says.
	/// </summary>
	public void stopMusic()
	{
		musicAudioSource.Stop();
	}

	public void levelCompleteSound(float volume)
	{
		// The preference is read on every call, so a change to soundStatus applies from the next
		// sound on. A missing key counts as on.
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
		{
			// Integer Random.Range excludes the upper bound, so with 3 clips rand is 0, 1 or 2 and
			// every index is valid.
			int rand = Random.Range(0, levelComplete.Length);
			// volume is passed straight through as the PlayOneShot volume scale.
			soundAudioSource.PlayOneShot(levelComplete[rand],volume);
		}
	}

	public void levelFailSound(float volume)
	{
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
			int rand = Random.Range(0, levelFail.Length);
			soundAudioSource.PlayOneShot(levelFail[rand],volume);
		}
	}

    public void popUpSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            // popUp is played when a dialog slides out and popDown when it slides in, as the
            // unlock dialogs call them.
            int rand = Random.Range(0, popUp.Length);
            soundAudioSource.PlayOneShot(popUp[rand], volume);
        }
    }

    public void popDownSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            int rand = Random.Range(0, popDown.Length);
            soundAudioSource.PlayOneShot(popDown[rand], volume);
        }
    }

    public void buttonsSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            // Called with volume 1 for nearly every dialog button press.
            int rand = Random.Range(0, buttons.Length);
            soundAudioSource.PlayOneShot(buttons[rand], volume);
        }
    }

    public void sparklesSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            int rand = Random.Range(0, sparkles.Length);
            soundAudioSource.PlayOneShot(sparkles[rand], volume);
        }
    }

    public void coinsAddSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            int rand = Random.Range(0, coinsAdd.Length);
            soundAudioSource.PlayOneShot(coinsAdd[rand],volume);
        }
    }

    public void coinsSubtractSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            int rand = Random.Range(0, coinsSubtract.Length);
            soundAudioSource.PlayOneShot(coinsSubtract[rand],volume);
        }
    }
	public void clockSound(float volume)
	{
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
			int rand = Random.Range(0, clock.Length);
			soundAudioSource.PlayOneShot(clock[rand],volume);
		}
	}

	public void customerEnterSound(float volume)
	{
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
			int rand = Random.Range(0, customerEnter.Length);
			soundAudioSource.PlayOneShot(customerEnter[rand],volume);
		}
	}

	public void customerLeaveSound(float volume)
	{
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
			int rand = Random.Range(0, customerLeave.Length);
			soundAudioSource.PlayOneShot(customerLeave[rand],volume);
		}
	}
    public void coinsCountSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            // Unlike coinsAddSound, this plays the single coinsCount clip with no random pick.
            soundAudioSource.PlayOneShot(coinsCount, volume);
        }
    }

    public void maleWaitingSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            // The male and female voice methods follow the same pattern; a set with only one clip
            // always plays that clip.
            int rand = Random.Range(0, maleWaiting.Length);
            soundAudioSource.PlayOneShot(maleWaiting[rand], volume);
        }
    }
    public void maleHappySound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            int rand = Random.Range(0, maleHappy.Length);
            soundAudioSource.PlayOneShot(maleHappy[rand], volume);
        }
    }
    public void maleAngrySound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            int rand = Random.Range(0, maleAngry.Length);
            soundAudioSource.PlayOneShot(maleAngry[rand], volume);
        }
    }
    public void femaleWaitingSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            int rand = Random.Range(0, femaleWaiting.Length);
            soundAudioSource.PlayOneShot(femaleWaiting[rand], volume);
        }
    }
    public void femaleHappySound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            int rand = Random.Range(0, femaleHappy.Length);
            soundAudioSource.PlayOneShot(femaleHappy[rand], volume);
        }
    }
    public void femaleAngrySound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            int rand = Random.Range(0, femaleAngry.Length);
            soundAudioSource.PlayOneShot(femaleAngry[rand], volume);
        }
    }

    public void itemPickSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            // Fixed-clip method: no random pick, so repeated calls sound the same.
            soundAudioSource.PlayOneShot(itemPick, volume);
        }
    }

    public void itemUnlockSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            int rand = Random.Range(0, itemUnlock.Length);
            soundAudioSource.PlayOneShot(itemUnlock[rand], volume);
        }
    }
    public void itemTapSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(itemTap, volume);
        }
    }
    public void wrongPickSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(wrongPick, volume);
        }
    }
    public void ovenDoorOpenSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(ovenDoorOpen, volume);
        }
    }
    public void ovenDoorCloseSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(ovenDoorClose, volume);
        }
    }
    public void itemPlacedSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            int rand = Random.Range(0, itemPlaced.Length);
            // Picks one placement clip at random, unlike the fixed pick and tap clips.
            soundAudioSource.PlayOneShot(itemPlaced[rand], volume);
        }
    }
    public void coinsThroughSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(coinsThrough, volume);
        }
    }
    

    public void typingSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(typing, volume);
        }
    }
    public void currencyNoteSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(currencyNote, volume);
        }
    }
    public void drawerOpenSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(drawerOpen, volume);
        }
    }
    public void reciptOutSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(reciptOut, volume);
        }
    }
    public void purseOutSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(purseOut, volume);
        }
    }
    public void purseInSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(purseIn, volume);
        }
    }
    public void ticketOutSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(ticketOut, volume);
        }
    }

    public void footStepsSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(footSteps, volume);
        }
    }
    public void creditCardswipSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(creditCardswip, volume);
        }
    }
    public void creditCardOutSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(creditCardOut, volume);
        }
    }
    public void mobileOutSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(mobileOut, volume);
        }
    }
    public void mobileSwipSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(mobileSwip, volume);
        }
    }
    public void stempSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            // Plays the stemp clip as it is named.
            soundAudioSource.PlayOneShot(stemp, volume);
        }
    }
    public void calculatorTypeSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(calculatorType, volume);
        }
    }
    public void tickSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(tick, volume);
        }
    }
    /// <summary>
    /// Named cashOut but plays the cashStack clip.
    /// </summary>
    public void cashOutSound(float volume)
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            soundAudioSource.PlayOneShot(cashStack, volume);
        }
    }
}
