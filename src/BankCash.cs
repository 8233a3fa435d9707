/*
 * Runs the bank board where change is handed back to a customer and the customer's notes are
 * collected. For change, assignReturningBalanceToBankBoard sets balanceToReturn. Each note dropped
 * while it overlaps the board is then cloned onto currencyPosition and subtracted until the
 * balance reaches zero. For collecting, giveBreakAmountToCashier spawns one note per customer
 * value and noteRecieved counts them off. Both paths end by showing the done button, and
 * doneButtonStatus tells the game manager which path finished. The tutorial hand is re-aimed after
 * each step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BankCash : MonoBehaviour {
	
	[Header("Managers")]                 
	public GameManager gameManager;      

	[Header("UI Stuff")]                 
	public Text cashText;                
	public Image doneButton;             
	public Sprite[] currencyImages;      

	[Header("Game Objects")]             
	public GameObject currencyPosition;  
	public GameObject parent;            
	public GameObject currencyNoteForClone;
	public GameObject[] currencyNotes;   

	[Header("Other Variables")]          
	public bool isTriggerWithOtherObject;
	public int balanceToReturn;          
	/// <summary>
	/// Count of customer notes taken so far; reset to 0 once all have been taken or the customer's
	/// time runs out.
	/// </summary>
	public int isNoteGiven;              
	/// <summary>
	/// 0 once change has been fully returned, 1 once all customer notes have been collected; it is
	/// passed to gameManager.doneButtonClicked.
	/// </summary>
	public int doneButtonStatus;         

	                                     
	private void OnTriggerEnter2D(Collider2D other) { 
		if (other.GetComponent<DragCurrency>() != null) { 
			isTriggerWithOtherObject = true;                
		}                                                   
	}                                                       

	                                                        
	private void OnTriggerExit2D(Collider2D other) { 
		if (other.GetComponent<DragCurrency>() != null) { 
			isTriggerWithOtherObject = false;                
		}                                                    
	}                                                       

	                                                        
	/// <summary>
	/// Clears the cloned notes left on the board by the previous customer.
	/// </summary>
	public void prepareCashForNextCustomer() { 
		// Unity's Destroy is deferred to the end of the frame, so childCount stays fixed during
		// the loop and every child is visited.
		for (int i = 0; i < currencyPosition.transform.childCount; i++) { 
			Destroy(currencyPosition.transform.GetChild(i).gameObject); 
		}
	}

	                                                           
	public void assignReturningBalanceToBankBoard(int balance) { 
		parent.SetActive(true);                                  
		balanceToReturn = balance;                               
		cashText.text = "Remaining Balance is $" + balanceToReturn; 
		runTutrialForGiveCash();                                 
	}

	                                                             
	/// <summary>
	/// Points the tutorial hand from the first dragCurrency entry, in array order, whose value fits
	/// the remaining balance. If no entry fits, for example once the balance is 0, no new hand is
	/// shown.
	/// </summary>
	public void runTutrialForGiveCash() { 
		for (int i = 0; i < gameManager.currencyManager.dragCurrency.Length; i++) { 
			if (gameManager.currencyManager.dragCurrency[i].GetComponent<DragCurrency>().currencyValue <= balanceToReturn) { 
																   
				Tutorial.instance.draggingHand(
					gameManager.currencyManager
					.dragCurrency[i].gameObject, currencyPosition); 
				break;                                             
			}
		}
	}

	                                                      
	/// <summary>
	/// Called when a dragged note is released. The note counts only if it overlaps the board and
	/// does not exceed the remaining balance; any other drop sets gameManager.cashTriggerCounter to
	/// 1.
	/// </summary>
	public void checkIfCashTriggerWithBankBoard(GameObject note) { 
		if (isTriggerWithOtherObject && 
			note.GetComponent<DragCurrency>().currencyValue <= balanceToReturn) { 
			isTriggerWithOtherObject = false;                    
			Tutorial.instance.offTutorial();                     
			// The board keeps a clone of the note, while the dragged original is only made
			// transparent.
			GameObject noteWhichWillBeReturned =                 
				Instantiate(note, currencyPosition.transform.position,
							Quaternion.identity); 
			noteWhichWillBeReturned.transform.SetParent(
				currencyPosition.transform);                     
			noteWhichWillBeReturned.transform.localScale = Vector3.one; 
			noteWhichWillBeReturned.GetComponent<Image>().SetNativeSize(); 
			note.GetComponent<Image>().color = new Color(1, 1, 1, 0);    
			// The value is read from the clone, which still carries DragCurrency at this point.
			// Example: with 37 remaining, a 20 leaves 17, then a 10 leaves 7, a 5 leaves 2 and a 2
			// leaves 0.
			balanceToReturn -= noteWhichWillBeReturned.GetComponent<DragCurrency>().currencyValue;  
			cashText.text = "Remaining Balance is $" + balanceToReturn;  
			runTutrialForGiveCash();                             
			// Removing DragCurrency stops the clone from being dragged again.
			Destroy(noteWhichWillBeReturned.GetComponent<DragCurrency>()); 
			// At zero or below, the done button appears with status 0.
			if (balanceToReturn <= 0) {                          
				doneButtonStatus = 0;                            
				doneButton.gameObject.SetActive(true);           
			}
		} else {                                                
			gameManager.cashTriggerCounter = 1;                  
		}
	}

	                                                            
	/// <summary>
	/// Hides the board and destroys its notes, locks the notes through the game manager, then
	/// reports which flow ended.
	/// </summary>
	public void clickOnDoneButton() { 
		parent.SetActive(false);                                
		doneButton.gameObject.SetActive(false);                 
		for (int i = 0; i < currencyPosition.transform.childCount; i++) { 
			Destroy(currencyPosition.transform.GetChild(i).gameObject); 
		}
		gameManager.makeNotMovalbleCurrencyNotes();             
		gameManager.doneButtonClicked(doneButtonStatus);        
	}

	                                                        
	/// <summary>
	/// Builds one note under currencyPosition for each customer value. Each value is truncated to
	/// int before giveImagesToNotes maps it.
	/// </summary>
	public void giveBreakAmountToCashier(List<double> cashGivenByCustomer,
		int totalAmountCurrency) { 
		parent.SetActive(true);                                
		cashText.text = "Cash Counter";                        
		currencyNotes = new GameObject[cashGivenByCustomer.Count]; 
		for (int i = 0; i < cashGivenByCustomer.Count; i++) { 
			currencyNotes[i] = Instantiate(currencyNoteForClone,
				currencyPosition.transform.position, Quaternion.identity
			); 
			currencyNotes[i].transform.SetParent(currencyPosition.transform); 
			currencyNotes[i].transform.localScale = Vector3.one; 
			giveImagesToNotes(currencyNotes[i], (int)cashGivenByCustomer[i]); 
			currencyNotes[i].GetComponent<Image>().SetNativeSize(); 
			currencyNotes[i].GetComponent<Image>().enabled = true; 
			// oldParent records where the note started, for its drag script.
			currencyNotes[i].GetComponent<ReciveCurrencyDrag>().oldParent = 
				currencyPosition; 
		}
		// The hint targets note Length-(isNoteGiven+1), so notes are requested from the last one
		// created back to the first. dragCurrency is searched from its end for the slot with the
		// same value.
		for (int i = gameManager.currencyManager.dragCurrency.Length - 1; 
			i >= 0; i--) { 
			if (gameManager.currencyManager.dragCurrency[i].GetComponent<DragCurrency>().currencyValue ==
				currencyNotes[currencyNotes.Length - (isNoteGiven + 1)].GetComponent<ReciveCurrencyDrag>().currencyValue) { 
				Tutorial.instance.draggingHand(
					currencyNotes[currencyNotes.Length - (isNoteGiven + 1)].gameObject, 
					gameManager.currencyManager.dragCurrency[i].gameObject); 
				break;                                           
			}
		}
	}

	                                                             
	#region Give Cash Functions 

	/// <summary>
	/// Maps a denomination to its value and sprite. currencyImages must hold seven sprites ordered
	/// 1, 2, 5, 10, 20, 50, 100. Any other number leaves the note unchanged.
	/// </summary>
	public void giveImagesToNotes(GameObject currencyNote, int number) { 
		if (number == 100) { 
			currencyNote.GetComponent<ReciveCurrencyDrag>().currencyValue = 100; 
			currencyNote.GetComponent<Image>().sprite = currencyImages[6]; 
		} else if (number == 50) { 
			currencyNote.GetComponent<ReciveCurrencyDrag>().currencyValue = 50; 
			currencyNote.GetComponent<Image>().sprite = currencyImages[5]; 
		} else if (number == 20) { 
			currencyNote.GetComponent<ReciveCurrencyDrag>().currencyValue = 20; 
			currencyNote.GetComponent<Image>().sprite = currencyImages[4]; 
		} else if (number == 10) { 
			currencyNote.GetComponent<ReciveCurrencyDrag>().currencyValue = 10; 
			currencyNote.GetComponent<Image>().sprite = currencyImages[3]; 
		} else if (number == 5) { 
			currencyNote.GetComponent<ReciveCurrencyDrag>().currencyValue = 5; 
			currencyNote.GetComponent<Image>().sprite = currencyImages[2]; 
		} else if (number == 2) { 
			currencyNote.GetComponent<ReciveCurrencyDrag>().currencyValue = 2; 
			currencyNote.GetComponent<Image>().sprite = currencyImages[1]; 
		} else if (number == 1) { 
			currencyNote.GetComponent<ReciveCurrencyDrag>().currencyValue = 1; 
			currencyNote.GetComponent<Image>().sprite = currencyImages[0]; 
		}
	}

	/// <summary>
	/// Called once per collected note. Example with three notes: after the first, isNoteGiven is 1
	/// and the hint moves to index 1; after the second it moves to index 0. The third makes the
	/// count equal 3, which shows the done button with status 1 and resets the count.
	/// </summary>
	public void noteRecieved() { 
		isNoteGiven++;                                        
		Tutorial.instance.offTutorial();                       
		if (isNoteGiven == currencyNotes.Length) {            
			doneButtonStatus = 1;                             
			doneButton.gameObject.SetActive(true);            
			isNoteGiven = 0;                                  
		} else { 
			for (int i = gameManager.currencyManager.dragCurrency.Length - 1; 
				i >= 0; i--) { 
				if (gameManager.currencyManager.dragCurrency[i].GetComponent<DragCurrency>().currencyValue ==
					currencyNotes[currencyNotes.Length -
					(isNoteGiven + 1)].GetComponent<ReciveCurrencyDrag>().currencyValue) { 
					Tutorial.instance.draggingHand(
						currencyNotes[currencyNotes.Length - (isNoteGiven + 1)].gameObject,
						gameManager.currencyManager.dragCurrency[i].gameObject); 
					break;                                      
				}
			}
		}
	}

	#endregion

	                                                              
	/// <summary>
	/// Ends collection early. It hides this object's parent, destroys every spawned note and resets
	/// the array and the counter.
	/// </summary>
	public void customerTimeOver() { 
		transform.parent.gameObject.SetActive(false);                
		for (int i = 0; i < currencyNotes.Length; i++) { 
			Destroy(currencyNotes[i]);                            
		}
		currencyNotes = new GameObject[0];                           
		isNoteGiven = 0;
	}
}
