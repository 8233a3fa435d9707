/*
 * Tracks the services the current customer still needs and lets machine buttons tick them off.
 * Required numbers are appended, and each matching button press removes one of them and reports it
 * through gameManager.enablTick. runTutorial then points the tutorial hand at the button for the
 * first remaining service, or turns the tutorial off when the list is empty. takOutRecipt shows a
 * random receipt child, which becomes draggable one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class Machine : MonoBehaviour
{
	[Header ("Managers")]
	public	GameManager	gameManager;
	[Header ("Game Objects")]
	public 	GameObject	recipt;
	public	GameObject[]	machineButtons;
	[Header ("Other Variables")]
	public List<int>	customerRequiredService = new List<int> ();

	public void assignServicesNumbersToMachine (int[] services)
	{
		for (int i = 0; i < services.Length; i++) {
			// The list is appended to, not cleared, so entries left from an earlier call remain.
			customerRequiredService.Add (services [i]);
		}
	}

	/// <summary>
	/// Pressing any button that is still required counts, and its entry is the one removed.
	/// </summary>
	public void clickOnButtonOfMachine (int number)
	{		
		// Duplicate numbers need one press each: with [2, 2], the first press of 2 removes only
		// one entry.
		for (int i = 0; i < customerRequiredService.Count; i++) {
			if (customerRequiredService [i] == number) {
				SoundManager.instance.buttonsSound(1.0f);
				gameManager.enablTick (customerRequiredService [i]);
				customerRequiredService.RemoveAt (i);
				runTutorial ();
				break;
			}
		}
	}

	public void takOutRecipt ()
	{
		SoundManager.instance.ticketOutSound(1.0f);
		// The integer Random.Range excludes its upper bound, so the index runs from 0 to
		// childCount - 1.
		int reciptNumber = Random.Range (0, recipt.transform.childCount);
		recipt.transform.GetChild (reciptNumber).gameObject.SetActive (true);
		recipt.transform.GetChild (reciptNumber).GetComponent<Animation> ().Play ();
		StartCoroutine (enableReciptText (1.0f, reciptNumber));
	}

	IEnumerator enableReciptText (float time, int number)
	{		
		yield return new WaitForSeconds (time);
		recipt.transform.GetChild (number).GetComponent<Recipt> ().isMoveAble = true;
		Tutorial.instance.draggingHand (recipt, gameManager.customerManager.customers [gameManager.currentCustomer].gameObject);
	}

	public void disableMachineButtons ()
	{
		for (int k = 0; k < transform.childCount; k++) {
			if (transform.GetChild (k).GetComponent<Button> () != null) {
				transform.GetChild (k).GetComponent<Button> ().enabled = false;
			}
		} 
	}

	public void runTutorial ()
	{				
		if (customerRequiredService.Count > 0) {
			// A service number doubles as an index into machineButtons, so every value must be
			// below its length. Only the button for the next required service is re-enabled.
			machineButtons [customerRequiredService [0]].GetComponent<Button> ().enabled = true;
			Tutorial.instance.MoveHandOnPositionAndClick (machineButtons [customerRequiredService [0]]);
		} else {
			Tutorial.instance.offTutorial ();
		}
	}
}
