/*
 * Turns a click on one of five bet buttons into a bet choice: the object's name picks slot 0 to 4,
 * the click hides the panel clone, and 0.2 seconds later BetPrompt on RootObject applies that
 * slot.
 */
using UnityEngine;

public class BetBtnEvent : MonoBehaviour {
    private int ButtonIndex; 
    public GameObject RootObject;

    // Use this for initialization
    void Start () 
    {
        // A name outside the five below leaves ButtonIndex at 0, so that button applies the first
        // slot.
        if(gameObject.name == "bgOne"){
            ButtonIndex = 0;
        }
        if(gameObject.name == "bgTwo"){
            ButtonIndex = 1;
        }
        if(gameObject.name == "bgThree"){
            ButtonIndex = 2;
        }
        if(gameObject.name == "bgFour"){
            ButtonIndex = 3;
        }
        if(gameObject.name == "maxBetBg"){
            ButtonIndex = 4;
        }
	}

    void OnClick()
    {   
        if(RootObject){
            RootObject.GetComponent<BetPromptUIHandler>().DestroyBetPanelClone();
            // Invoke finds SetBetAmt by its name string, so renaming the method stops the delayed
            // call without a compile error.
            Invoke("SetBetAmt", 0.2f); 
            
        }
    }

    void SetBetAmt()
    {
        RootObject.GetComponent<BetPrompt>().SetBet(ButtonIndex);
    }
}
