/*
 * Handles a cash deposit with the same flow as a cash check: a random amount of 30–79, three
 * keyboard prompts, then verification.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashDeposite : BillAndCheck {

	                                   
	public override void assignRespectiveThings() { 
		// Integer Random.Range excludes 80, which gives 30–79.
		totalAmountInDigits = Random.Range(30, 80);      
		for (int i = 0; i < totalAmount.Length; i++) { 
			totalAmount[i].text = "$" + totalAmountInDigits.ToString() + ".00";
		}
	}

	/// <summary>
	/// Step 3 requests verification and resets to 0, so the next call starts again at the account
	/// number.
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
			billAndCashManager.giveCommandToKeyBoad(totalAmountInDigits.ToString(),
				"Please Enter The Amount ", billOrCheckName); 
			stepNumber = 3;                               
		} else if (stepNumber == 3) { 
			billAndCashManager.giveCommandToComputerToVerify(billOrCheckName,
				totalAmountInDigits);                    
			stepNumber = 0;                              
		}
	}

	                                                      
	/// <summary>
	/// Resets the step cursor, then sends three info lines and the deposit amount.
	/// </summary>
	public override void giveCommandsToComputer() { 
		stepNumber = 0;                                  
		string[] info = { "Name of Customer: " + nameOfCustomer,
						 "Account No. of Customer: " + accountNumberOfCustomer,
						 "Total Ammount for Deposit: " + totalAmountInDigits }; 
		billAndCashManager.giveCommandToComputerToShow(info, totalAmountInDigits, billOrCheckName); 
	}
}
