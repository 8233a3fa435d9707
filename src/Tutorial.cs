/*
 * Drives a tutorial hand. Awake stores the first instance in a static field for global access.
 * MoveHandOnPositionAndClick loops a tapping animation by swapping the hand sprites. draggingHand
 * loops the hand between two objects. offTutorial cancels both loops by cancelling tweens on dummy
 * and hand, then hides the hand.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {


    public static Tutorial instance;

    //===============================GameObject
    [Header("GameObject")]

    public GameObject hand;
    /// <summary>
    /// Dummy is scaled to the value it already has, so the tween only serves as a 0.3 s timer
    /// between sprite swaps.
    /// </summary>
    public GameObject dummy;

    public GameObject toObject;

    public GameObject fromObject;

    //===============================UI Stuff
    [Header("UI Stuff")]
    public Sprite[] handsImages;

    // Use this for initialization

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    private void OnDestroy()
    {
        // cancelAll stops every LeanTween tween in the scene, not only this object's tweens.
        LeanTween.cancelAll();
    }
    public void MoveHandOnPositionAndClick(GameObject position)
    {
        if(position != null)
        {
            hand.SetActive(true);
            hand.transform.position = position.transform.position;
            startClicking();
        }
    }
    void startClicking()
    {
        // Each cycle shows sprite 0, waits 0.3 s, shows sprite 1, waits 0.3 s and starts over.
        // Only cancelling dummy's tweens ends it.
        hand.GetComponent<Image>().sprite = handsImages[0];
        LeanTween.scale(dummy, Vector3.one, 0.3f).setOnComplete(() =>
        {
            hand.GetComponent<Image>().sprite = handsImages[1];
            LeanTween.scale(dummy, Vector3.one, 0.3f).setOnComplete(() =>
            {
                startClicking();
            });
        });
    }
    public void draggingHand(GameObject from , GameObject to)
    {
        fromObject = from;
        toObject = to;
        // from must not be null, because the hand is placed on it before the loop starts.
        hand.transform.position = fromObject.transform.position;
        startMovingHand();
    }
    void startMovingHand()
    {
        hand.SetActive(true);
        hand.GetComponent<Image>().sprite = handsImages[0];
        // With no target, the hand just stays visible at its start and does not move.
        if (toObject != null)
        {
            LeanTween.move(hand, toObject.transform.position, 0.5f).setOnComplete(() =>
            {
                // The hand is hidden on its way back and shown again when the next cycle starts.
                // If fromObject is gone by then, the loop stops with the hand hidden.
                hand.SetActive(false);
                if (fromObject != null)
                {
                    LeanTween.move(hand, fromObject.transform.position, 0.5f).setOnComplete(() =>
                    {
                        startMovingHand();
                    });
                }
            });
        }

    }
    public void offTutorial()
    {
        LeanTween.cancel(dummy);
        LeanTween.cancel(hand);
        hand.SetActive(false);
    }
}
