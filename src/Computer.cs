/*
 * Drives the teller computer for one customer at a time. assignCustomerInformationToCumputer loads
 * the customer's identity, balance and queued services, and enableProceedImage takes the next
 * service. Scanning the customer card opens the keyboard. Both the info display and verification
 * show "Verifying..." for two seconds before their result. A verify result or the OK button of the
 * info dialogue applies the service through the game manager and setBalanceOfCustomer, which keeps
 * balances in PlayerPrefs. Receipts are then revealed with a stamp animation before the next card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Computer : MonoBehaviour {

	[Header("Managers")]                      
	public GameManager gameManager;           
	[Header("Game Objects")]                  
	public GameObject proceedImage;           
	public GameObject veryigyingText;          
	public GameObject KeyBoardImage;          
	public GameObject[] printerRecipt;        
	public GameObject verifyDialogue;         
	public GameObject window;                 
	public GameObject stemp;
	public GameObject stempOriginalPosition;  

	[Header("Customer Informations")]         
	public string nameOfCustomer;             
	                                          
	/// <summary>
	/// Loaded from the customer, then replaced by whatever value setBalanceOfCustomer stores.
	/// </summary>
	public int balanceOfCustomer;             
	public string accountNumber;              
	/// <summary>
	/// The service taken from customerServices by enableProceedImage; doneButtonClicked matches
	/// receipts against it.
	/// </summary>
	public string currentServise;             
	/// <summary>
	/// The service and amount are saved by showInfoOnComputer, so clickOnOkButtonOfVerigyDialogue
	/// can act on them once the dialogue is confirmed.
	/// </summary>
	public string billOrCheckNameForVerifyDialogue; 
	public int currencyForVerifyDialogue;     
	                                          
	[Header("Other Variable")]                
	public bool isTriggerWithOtherObject;     
	public Text[] computerInfo;               
	public List<string> customerServices =    
		                              new List<string>(); 

	                                          
	private void OnTriggerEnter2D(Collider2D other) { 
		isTriggerWithOtherObject = true;       
	}

	                                          
	private void OnTriggerExit2D(Collider2D other) { 
		isTriggerWithOtherObject = false;      
	}

	#region Main Functions
                                         
	/// <summary>
	/// Takes the first queued service, has the game manager show its document and removes it from
	/// the queue; the list must not be empty. It then clears what the previous service left behind:
	/// the dialogue, the info lines and the verifying text.
	/// </summary>
	public void enableProceedImage() { 
		SoundManager.instance.sparklesSound(1);
		currentServise = customerServices[0];  
		gameManager.showBillOrCheck(customerServices[0]); 
		customerServices.RemoveAt(0);          
		if (verifyDialogue.activeSelf == true) { 
			verifyDialogue.SetActive(false);   
			verifyDialogue.transform.parent.gameObject.SetActive(false);     
		}
		for (int i = 0; i < computerInfo.Length; i++) { 
			computerInfo[i].gameObject.SetActive(false); 
		}
		veryigyingText.SetActive(false);      
		// Clearing the overlap flag means a card must enter the trigger again to count.
		isTriggerWithOtherObject = false;     
		proceedImage.SetActive(true);         
	}

	                                          
	public void disableProceedImage() { 
		proceedImage.SetActive(false);         
	}

	                                                
	/// <summary>
	/// Each of the five recognised services starts the same coroutine with its own result text; an
	/// unrecognised name does nothing.
	/// </summary>
	public void giveCommandToComputerToVerify(string billOrCheckName,
		int currency) { 
		if (billOrCheckName == 
			GameConstants.balanceIquiry) {        
			                                 
			StartCoroutine(showResult("Your Balance is " + 
				balanceOfCustomer, billOrCheckName, currency)); 
		} else if (billOrCheckName ==                 
			GameConstants.checkCash) {            
			                                    
			StartCoroutine(showResult("Succeed", billOrCheckName,
				currency));                          
		} else if (billOrCheckName == 
			GameConstants.utilityBills0) {            
			                                        
			StartCoroutine(showResult("succeed", billOrCheckName,
				currency));                         
		} else if (billOrCheckName == 
			GameConstants.utilityBills1) {            
			                                          
			StartCoroutine(showResult("Succeed", billOrCheckName,
				currency));                        
		} else if (billOrCheckName == 
			GameConstants.cashDeposit) {              
			                                       
			StartCoroutine(showResult("Succeed", billOrCheckName,
				currency));                         
		}
	}

	                                                
	/// <summary>
	/// Hides the keyboard and shows "Verifying..." for two seconds of scaled time, then shows the
	/// result text and applies the service.
	/// </summary>
	IEnumerator showResult(string text, string billOrCheckName, 
						   int currency) {      
		                               
		veryigyingText.SetActive(true);              
		KeyBoardImage.SetActive(false);             
		                                               
		veryigyingText.GetComponent<Text>().text =    
			"Verifying...";
		SoundManager.instance.sparklesSound(1);       
		yield return new WaitForSeconds(2);           
		veryigyingText.GetComponent<Text>().text = text;
		if (billOrCheckName == 
			GameConstants.balanceIquiry) {           
			for (int i = 0; i < printerRecipt.Length; i++) { 
				if (printerRecipt[i].GetComponent<Recipt>().nameOfCard.Equals(
					GameConstants.balanceIquiry)) { 
					printerRecipt[i].SetActive(true);   
					StartCoroutine(pastStemp(i));     
				} else { 
					printerRecipt[i].SetActive(false); 
				}
			}
			// With zero and no deduction, the stored balance is only reloaded and raised to the
			// minimum of 100.
			setBalanceOfCustomer(0, false);             
		} else if (billOrCheckName ==                   
			GameConstants.checkCash) {                   
			                                        
			// A cashed check opens the drawer for the amount and deducts it from the customer.
			gameManager.openDrawer(currency);          
			setBalanceOfCustomer(currency, true);      
		} else if (billOrCheckName == 
			GameConstants.utilityBills0) {               
			                                          
			// A bill takes money from the customer without changing the stored balance.
			gameManager.takeMoneyFromCustomer(currency);
			setBalanceOfCustomer(0, true);              
		} else if (billOrCheckName == 
			GameConstants.utilityBills1) {              
			                                         
			gameManager.takeMoneyFromCustomer(currency);
			setBalanceOfCustomer(0, true);              
		} else if (billOrCheckName ==                   
			GameConstants.cashDeposit) {                
			                                       
			// A deposit takes the cash and adds the amount to the balance.
			gameManager.takeMoneyFromCustomer(currency);
			setBalanceOfCustomer(currency, false);      
		}
	}

	                                                    
	/// <summary>
	/// The customer name doubles as the PlayerPrefs key; a name that matches none of the four
	/// constants changes nothing. The amount is deducted only when wantToDeduct is true and balance
	/// plus amount exceeds 100; otherwise it is added. The result never goes below 100. Examples:
	/// 150 with 40 deducted gives 110; 120 with 60 deducted gives 60, which is raised to 100; a
	/// missing key reads as 0 and becomes 100.
	/// </summary>
	public void setBalanceOfCustomer(int balanceForDeduct,
		bool wantToDeduct) {                    
		if (nameOfCustomer == 
			GameConstants.balanceOfCustomer1) {     
			int balance = PlayerPrefs.GetInt(       
				GameConstants.balanceOfCustomer1, 0); 
			if (balance + balanceForDeduct > 100 &&  
				wantToDeduct != false) {                   
				balance -= balanceForDeduct;              
			} else { 
				balance += balanceForDeduct;               
			}
			if (balance < 100) { 
				balance = 100;                           
			}
			balanceOfCustomer = balance;              
			Debug.Log(balance + "Balance of Customer" +
				balanceForDeduct + "Balance for deduction");
			PlayerPrefs.SetInt(                          
				GameConstants.balanceOfCustomer1, balance);
		} else if (nameOfCustomer == 
			GameConstants.balanceOfCustomer2) {    
			int balance = PlayerPrefs.GetInt( 
				GameConstants.balanceOfCustomer2, 0); 
			if (balance + balanceForDeduct > 100 &&  
				wantToDeduct != false) { 
				balance -= balanceForDeduct;              
			} else { 
				balance += balanceForDeduct;              
			}
			if (balance < 100) { 
				balance = 100;                             
			}
			balanceOfCustomer = balance;                
			Debug.Log(balance + "Balance of Customer" + 
				balanceForDeduct + "Balance for deduction");
			PlayerPrefs.SetInt(                            
				GameConstants.balanceOfCustomer2, balance);
		} else if (nameOfCustomer == 
			GameConstants.balanceOfCustomer3) {      
			int balance = PlayerPrefs.GetInt(          
				GameConstants.balanceOfCustomer3, 0); 
			if (balance + balanceForDeduct > 100 && 
				wantToDeduct != false) { 
				balance -= balanceForDeduct;              
			} else { 
				balance += balanceForDeduct;             
			}
			if (balance < 100) { 
				balance = 100;                              
			}
			balanceOfCustomer = balance;               
			Debug.Log(balance + "Balance of Customer" + 
				balanceForDeduct + "Balance for deduction");
			PlayerPrefs.SetInt(                           
				GameConstants.balanceOfCustomer3, balance);
		} else if (nameOfCustomer == 
			GameConstants.balanceOfCustomer4) {          
			int balance = PlayerPrefs.GetInt(             
				GameConstants.balanceOfCustomer4, 0); 
			if (balance + balanceForDeduct > 100 &&    
				wantToDeduct != false) { 
				balance -= balanceForDeduct;              
			} else { 
				balance += balanceForDeduct;                
			}
			if (balance < 100) { 
				balance = 100;                                
			}
			balanceOfCustomer = balance;                  
			Debug.Log(balance + "Balance of Customer" + 
				balanceForDeduct + "Balance for deduction");
			PlayerPrefs.SetInt(                              
				GameConstants.balanceOfCustomer4, balance);
		}
	}

	                                           
	/// <summary>
	/// Called when the printed receipt has been taken; the game moves on to the next customer's
	/// card.
	/// </summary>
	public void printerReciptGot() { 
		SoundManager.instance.sparklesSound(1);
		gameManager.showNextCustomerCard(); 
	}

	                                           
	/// <summary>
	/// Reveals and stamps only the receipt whose nameOfCard matches currentServise, and hides the
	/// rest.
	/// </summary>
	public void doneButtonClicked() { 
		                                     
		SoundManager.instance.buttonsSound(1);
		for (int i = 0; i < printerRecipt.Length; i++) { 
			if (printerRecipt[i].GetComponent<Recipt>().nameOfCard.Equals(
				currentServise)) { 
				printerRecipt[i].SetActive(true);    
				StartCoroutine(pastStemp(i));     
			} else { 
				printerRecipt[i].SetActive(false); 
			}
		}
	}

	                                          
	public void showKeyBoardImage() { 
		proceedImage.SetActive(false);        
		KeyBoardImage.SetActive(true);        
	}

	                                           
	public void offKeyBoardImage() { 
		KeyBoardImage.SetActive(false);      
	}

	                                                   
	/// <summary>
	/// Copies identity, balance and service queue from the Customer component, then passes name and
	/// account number on to the bill and check documents.
	/// </summary>
	public void assignCustomerInformationToCumputer(
		GameObject customer) { 
		nameOfCustomer = 
			customer.GetComponent<Customer>().nameOfCustomer;    
		balanceOfCustomer = 
			customer.GetComponent<Customer>().balanceOfCustomer; 
		accountNumber = 
			customer.GetComponent<Customer>().accountNumber;      
		customerServices = 
			customer.GetComponent<Customer>().customerServices;    
		gameManager.assignInformationToBillAndChecks(nameOfCustomer,
			accountNumber);                                      
	}

	                                                   
	/// <summary>
	/// Called when a dragged receipt is released. Only the customer's card, dropped while it
	/// overlaps the computer, opens the keyboard and is hidden; in any other case
	/// gameManager.reciptTriggerCounter is set to 2.
	/// </summary>
	public void checkIfReciptTriggerWithComputer(
		GameObject recipt) { 
		if (isTriggerWithOtherObject && 
			recipt.GetComponent<Recipt>().isCustomerCard) { 
			SoundManager.instance.buttonsSound(1);            
			Tutorial.instance.offTutorial();                
			isTriggerWithOtherObject = false;            
			showKeyBoardImage();                        
			recipt.SetActive(false);                 
		} else { 
			gameManager.reciptTriggerCounter = 2;       
		}
	}

	                                                       
	/// <summary>
	/// Resets the receipts for the next customer by hiding them and setting their Image fillAmount
	/// back to 0.
	/// </summary>
	public void customerGonePrepareComputerForNewCustomerIfAvailable() { 
		KeyBoardImage.SetActive(false);               
		for (int i = 0; i < printerRecipt.Length; i++) { 
			printerRecipt[i].SetActive(false);        
			printerRecipt[i].GetComponent<Image>().fillAmount =
				0; 
		}
	}

	                                                
	/// <summary>
	/// Asks the game manager to show the current service's document on the screen.
	/// </summary>
	public void reciptScanedShowInfo() { 
		Debug.Log("Hello");
		    gameManager.showBillOrCheckOnComputer(currentServise); 
	}

	                                                     
	/// <summary>
	/// Every recognised service starts the same display coroutine; an unrecognised name starts
	/// nothing.
	/// </summary>
	public void giveCommandToComputerToShow(string[] arrayToShowOnComputer,
		int currency, string billOrCheckName) { 
		Debug.Log("No Yes"+billOrCheckName);
		if (billOrCheckName == 
			GameConstants.balanceIquiry) {          
			                                    
			StartCoroutine(showInfoOnComputer(arrayToShowOnComputer,
				billOrCheckName, currency));       
		} else if (billOrCheckName == 
			GameConstants.checkCash) {               
			                                        
			StartCoroutine(showInfoOnComputer(arrayToShowOnComputer,
				billOrCheckName, currency));       
		} else if (billOrCheckName == 
			GameConstants.utilityBills0) {             
			                                       
			StartCoroutine(showInfoOnComputer(arrayToShowOnComputer,
				billOrCheckName, currency));       
		} else if (billOrCheckName == 
			GameConstants.utilityBills1) {             
			                                          
			StartCoroutine(showInfoOnComputer(arrayToShowOnComputer,
				billOrCheckName, currency));        
		} else if (billOrCheckName == 
			GameConstants.cashDeposit) {              
			                                     
			StartCoroutine(showInfoOnComputer(arrayToShowOnComputer,
				billOrCheckName, currency));       
		}
	}

	                                                
	/// <summary>
	/// After two seconds of "Verifying..." it opens the dialogue and fills computerInfo in order,
	/// so computerInfo needs at least info.Length entries.
	/// </summary>
	IEnumerator showInfoOnComputer(string[] info, string billOrCheckName,
		                             int currency) { 
		                            
		veryigyingText.SetActive(true);              
		proceedImage.SetActive(false);              
		SoundManager.instance.sparklesSound(1);
		veryigyingText.GetComponent<Text
			>().text = "Verifying..."; 
		yield return new WaitForSeconds(2);         
		veryigyingText.SetActive(false);           
		verifyDialogue.SetActive(true); 
		SoundManager.instance.popDownSound(1);
		verifyDialogue.transform.parent.gameObject.SetActive(true); 
		for (int i = 0; i < info.Length; i++) { 
			computerInfo[i].text = info[i];             
			computerInfo[i].gameObject.SetActive(true);
		}
		// For a balance inquiry, the third line is replaced with the customer's balance.
		if (billOrCheckName == 
			GameConstants.balanceIquiry) {             
			computerInfo[2].text = "Balance of Customer : " + 
				balanceOfCustomer.ToString();            
			computerInfo[2].gameObject.SetActive(
				true);                                   
		}
		// Saved for clickOnOkButtonOfVerigyDialogue, which runs once the player confirms.
		billOrCheckNameForVerifyDialogue = 
			billOrCheckName;                                
		currencyForVerifyDialogue = currency;           
	}

	                                                      
	/// <summary>
	/// Closes the dialogue and applies the saved service, with the same effects as showResult but
	/// without its delay.
	/// </summary>
	public void clickOnOkButtonOfVerigyDialogue() { 
		SoundManager.instance.buttonsSound(1);
		SoundManager.instance.popUpSound(1);
		verifyDialogue.SetActive(false);                 
		verifyDialogue.transform.parent.gameObject.SetActive(
			false);                                     
		if (billOrCheckNameForVerifyDialogue == 
			GameConstants.balanceIquiry) {             
			for (int i = 0; i < printerRecipt.Length; i++) {
				if (printerRecipt[i].GetComponent<Recipt>().nameOfCard.Equals(
					GameConstants.balanceIquiry)) { 
					printerRecipt[i].SetActive(true);    
					StartCoroutine(pastStemp(i));     
				} else { 
					printerRecipt[i].SetActive(false); 
				}
			}
			setBalanceOfCustomer(0, false);            
		} else if (billOrCheckNameForVerifyDialogue ==  
			GameConstants.checkCash) {                   
			                                     
			gameManager.openDrawer(currencyForVerifyDialogue);
			setBalanceOfCustomer(                          
				currencyForVerifyDialogue, true);         
		} else if (billOrCheckNameForVerifyDialogue == 
			GameConstants.utilityBills0) {             
			                                       
			gameManager.takeMoneyFromCustomer(            
				currencyForVerifyDialogue);               
			setBalanceOfCustomer(0, true);           
		} else if (billOrCheckNameForVerifyDialogue == 
			GameConstants.utilityBills1) {               
			                                          
			gameManager.takeMoneyFromCustomer(            
				currencyForVerifyDialogue);               
			setBalanceOfCustomer(0, true);                
		} else if (billOrCheckNameForVerifyDialogue == 
			GameConstants.cashDeposit) {                  
			                                         
			gameManager.takeMoneyFromCustomer(            
				currencyForVerifyDialogue);               
			setBalanceOfCustomer(currencyForVerifyDialogue,
				false);                                  
		}
	}

	                                                   
	/// <summary>
	/// Stamps receipt i. It plays the receipt's Animation and locks it, waits 0.2 s, then tweens
	/// the stamp onto it over 0.3 s. It plays the stamp sound, waits 0.5 s and tweens the stamp
	/// back. Only when the return tween completes does the receipt become movable again and the
	/// tutorial hand point from it to the window.
	/// </summary>
	private IEnumerator pastStemp(int i) { 
		printerRecipt[i].GetComponent<Animation>().Play(); 
		printerRecipt[i].GetComponent<Recipt>().isMoveAble = false; 
		yield return new WaitForSeconds(0.2f);                   
		LeanTween.move(stemp, printerRecipt[i].transform.position,
			0.3f);                      
		yield return new WaitForSeconds(0.3f);                  
		SoundManager.instance.stempSound(1);

		yield return new WaitForSeconds(0.5f);                 
		LeanTween.move(stemp, stempOriginalPosition.transform.position,
		0.3f).setOnComplete(() => { 
		    printerRecipt[i].GetComponent<Recipt>().isMoveAble =  
			                                                    
			                        true; 
		    Tutorial.instance.draggingHand(printerRecipt[i], window); 
		});
	}

    /// <summary>
    /// When a customer's time runs out, clears the dialogue, info lines, verifying text and overlap
    /// flag, and leaves the queue and receipts as they are.
    /// </summary>
    public void closeItemsCustomerTimeOut() { 
		if (verifyDialogue.activeSelf == true) { 
			verifyDialogue.SetActive(false);   
			verifyDialogue.transform.parent.gameObject.SetActive(false);     
		}
		for (int i = 0; i < computerInfo.Length; i++) { 
			computerInfo[i].gameObject.SetActive(false); 
		}
		veryigyingText.SetActive(false);      
		isTriggerWithOtherObject = false;   
	}
	#endregion
}
