/*
 * Checks typed keys one at a time against a target string set by assignThingsFromGameManager, and
 * echoes accepted characters on the monitor Text. A key matching the character at charArrayIdex is
 * appended and advances the index; any other key flashes wrongText for 0.1 seconds. The "enter"
 * key reports the stored name through gameManager.nextCommandForKeyBoard, but only when the typed
 * value equals the whole target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class KeyBoard : MonoBehaviour
{
	[Header ("Managers")]
	public GameManager gameManager;
	[Header ("Game Objects")]
	public GameObject monitor;
	[Header ("UI Stuff")]
	public Text commandText;
	public Text wrongText;
	[Header ("Other Variables")]
	public string value;

	public string stringFromBillOrCheck;
	public string commandFromBillOrCheck;
	public char[] stringForMatching;
	public int charArrayIdex;

	public void assignThingsFromGameManager (string stringForConvert, string giveCommand, string nameOfBillOrCheck)
	{
		commandFromBillOrCheck = nameOfBillOrCheck;
		stringFromBillOrCheck = stringForConvert;
		commandText.text = giveCommand;
		value = string.Empty;
		monitor.GetComponent<Text> ().text = value;
		charArrayIdex = 0;
		// Must run before enterKeys; until it does, stringForMatching has no array to index.
		stringForMatching = stringFromBillOrCheck.ToCharArray (); 
	}

	public void clearAllThings ()
	{
		monitor.GetComponent<Text> ().text = string.Empty;
		commandText.text = string.Empty;
	}
	public void enterKeys (string key)
	{
		char[] keys = key.ToCharArray ();
		SoundManager.instance.typingSound (1.0f);
		if (key != "enter") {
			for (int i = 0; i < keys.Length; i++) {
				// Keys typed after the whole target has matched are ignored, with no wrong-key
				// sound.
				if (charArrayIdex < stringForMatching.Length) {
					// For a target of "42", after "4" the index is 1, so only "2" is accepted
					// next.
					if (stringForMatching [charArrayIdex] == keys [0]) {
						value = value + keys [i];					
						monitor.GetComponent<Text> ().text = value;
						charArrayIdex++;
					} else {						
						SoundManager.instance.wrongPickSound (1.0f);
						wrongText.enabled = true;
						StartCoroutine (doOffWrongText (0.1f));
					}
				}
			}
		} else {
			if (stringFromBillOrCheck.Equals (value)) {
				gameManager.nextCommandForKeyBoard (commandFromBillOrCheck);
			}
		}
	}


	public void customerTimeOver ()
	{
		monitor.GetComponent<Text> ().text = string.Empty;
		commandText.text = string.Empty;
		charArrayIdex = 0;
		value = string.Empty;
	}

	IEnumerator doOffWrongText (float time)
	{
		yield return new WaitForSeconds (time);
		wrongText.enabled = false;
	}
}
