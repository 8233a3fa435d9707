/*
 * Opens and closes the door by setting its Animator's "Open" flag; doorHasOpened forwards to the
 * game manager so the customer enters.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {

	[Header("Managers")]              
	public GameManager gameManager;   
	                                  
	public void doorOpen() { 
		transform.GetComponent<Animator>().SetBool("Open", true); 
	}

	                                  
	public void doorHasOpened() { 
		gameManager.nowEnterCustomer(); 
	}

	                                 
	public void closeDoor() { 
		transform.GetComponent<Animator>().SetBool("Open", false); 
	}
}
