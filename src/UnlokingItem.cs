/*
 * Acts as a clickable lock over an item. Clicking it passes this lock and its price to
 * UnlockingItemManager, and unlockItem later reveals the item once, saving that in PlayerPrefs
 * under the lock's GameObject name plus "ItemUnlocked".
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlokingItem : MonoBehaviour
{
    #region Vairables
    [Header("Manager")]
    public UnlockingItemManager unlockingItemManager;

    [Header("GameObjects")]
    public GameObject objectToUnlock;
    public GameObject objectNecessaryForRunScript;
    public GameObject particles;

    [Header("Other Variables")]
    public int itemOfPrice;
    public bool isUnlockAutometically;
    public bool isAlreadyAvaliable = false;
    #endregion

    #region Functions

    private void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(clickOnLockToUnlockItem);
    }

    public void unlockItem()
    {
        // The key is built from transform.name, so two locks with the same name share one saved
        // flag; a stored 1 makes this call do nothing.
        if (PlayerPrefs.GetInt(transform.name + "ItemUnlocked", 0) == 0)
        {
            // commonThings deactivates this lock's own GameObject, but the rest of the method
            // still runs and the tween acts on objectToUnlock.
            commonThings();

            particles.SetActive(false);

            SoundManager.instance.itemUnlockSound(1);

            PlayerPrefs.SetInt(transform.name + "ItemUnlocked", 1);

            particles.transform.position = objectToUnlock.transform.position;

            LeanTween.scale(objectToUnlock, new Vector3(1.2f, 1.2f, 1.2f), .3f).setOnComplete(() =>
            {
                LeanTween.scale(objectToUnlock, Vector3.one, .3f);

                particles.SetActive(true);
            });
        }
    }


    //functions for click on item for lock and unlock
    public void clickOnLockToUnlockItem()
    {
        Tutorial.instance.offTutorial();

        SoundManager.instance.buttonsSound(1);
        unlockingItemManager.selectedItemName = transform.gameObject;
        unlockingItemManager.popInDialogueOfUnlockItem(itemOfPrice);
    }

    //If itms are remeber
    public void itemHasBeenUnlocked()
    {
        // Restores the unlocked look for items already saved as unlocked, without the sound,
        // particles, tween or save.
        commonThings();
    }

    public void commonThings()
    {
        objectToUnlock.GetComponent<BoxCollider2D>().enabled = true;
        // Color(1,1,1) has alpha 1, so the image becomes opaque white and any tint is cleared.
        objectToUnlock.GetComponent<Image>().color = new Color(1, 1, 1);
        objectToUnlock.SetActive(true);
        transform.gameObject.SetActive(false);
    }
    private void Update()
    {

    }
    #endregion

}
