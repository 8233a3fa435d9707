/*
 * Handles a utility bill: it draws random meter readings and an amount. A fixed keyboard sequence
 * then asks for account number, name, present reading and total before verification.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bill : BillAndCheck {

	[Header("UI Stuff")]                
	public Text currentReading;         
	public Text previosReading;         
	public Text totalUsage;             

	public int currentReadingInDigites; 
	public int previosReadingInDigites; 
	public int totalUsageInDigites;     

	                                    
	public override void assignRespectiveThings() { 
		// Integer Random.Range excludes its upper bound, so the current reading is 200–249 and the
		// previous one 100–199. Usage is therefore 1–149, for example 230−150=80.
		currentReadingInDigites = Random.Range(200, 250); 
		previosReadingInDigites = Random.Range(100, 200); 
		totalUsageInDigites = currentReadingInDigites - previosReadingInDigites; 

		// The amount is 30–79 and is shown as "$NN.00" in every totalAmount text.
		totalAmountInDigits = Random.Range(30, 80);            

		for (int i = 0; i < totalAmount.Length; i++) { 
			totalAmount[i].text = "$" + totalAmountInDigits.ToString() + ".00";
		}
		currentReading.text = currentReadingInDigites.ToString(); 
		previosReading.text = previosReadingInDigites.ToString(); 
		totalUsage.text = totalUsageInDigites.ToString();      
	}

	                                                           
	/// <summary>
	/// Each call sends the prompt for stepNumber and advances it. Step 4 asks for verification and
	/// wraps back to 0, so five calls make one cycle.
	/// </summary>
	public override void giveCommandsToKeyBorad() { 
		if (stepNumber == 0) { 
			billAndCashManager.giveCommandToKeyBoad(accountNumberOfCustomer,
				"Please Enter The Account Number", billOrCheckName); 
			stepNumber = 1;                                    
		} else if (stepNumber == 1) { 
			billAndCashManager.giveCommandToKeyBoad(nameOfCustomer,
				"Please Enter The Name of Customer", billOrCheckName); 
			stepNumber = 2;                                    
		} else if (stepNumber == 2) { 
			billAndCashManager.giveCommandToKeyBoad(currentReadingInDigites.ToString(),
				"Please Enter The Present Reading", billOrCheckName); 
			stepNumber = 3;                                    
		} else if (stepNumber == 3) { 
			billAndCashManager.giveCommandToKeyBoad(totalAmountInDigits.ToString(),
				"Please Enter The Total Amount", billOrCheckName); 
			stepNumber = 4;                                    
		} else if (stepNumber == 4) { 
			billAndCashManager.giveCommandToComputerToVerify(billOrCheckName,
				totalAmountInDigits); 
			stepNumber = 0;                                    
		}
	}

	                                                            
	/// <summary>
	/// Resets the keyboard sequence, then sends four info lines and the amount for display.
	/// </summary>
	public override void giveCommandsToComputer() { 
		stepNumber = 0;                                         
		string[] info = { "Name of Customer: " + nameOfCustomer,
						 "Account No. of Customer: " + accountNumberOfCustomer,
						 "Present reading of Bill: "+currentReadingInDigites,
						 "Total Ammount of Bill: " + totalAmountInDigits }; 
		billAndCashManager.giveCommandToComputerToShow(info, totalAmountInDigits, billOrCheckName); 
	}
}
