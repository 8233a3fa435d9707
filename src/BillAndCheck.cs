/*
 * Holds the shared state for bill and check documents: UI texts, customer identity, amount and a
 * keyboard step cursor. Subclasses override the three virtual hooks, which do nothing here.
 */
using UnityEngine;
using UnityEngine.UI;

// base class of every bill and check script
public class BillAndCheck : MonoBehaviour
{
	
	[Header("Managers")]                                       
	public BillAndCheckManager billAndCashManager;             
	[Header("UI Stuff")]                                       
	public Text accountNumber;                                 
	public Text name;                                          
	public Text[] totalAmount;                                 

	public string billOrCheckName;                             
	public string nameOfCustomer;                              
	public string accountNumberOfCustomer;                     
	public int totalAmountInDigits;                            
	/// <summary>
	/// Index of the next keyboard prompt; subclasses advance it and reset it to 0.
	/// </summary>
	public int stepNumber;                                     
	public virtual void assignRespectiveThings(){ }                        
	public virtual void giveCommandsToKeyBorad(){ }                        
	public virtual void giveCommandsToComputer() { }           
}
