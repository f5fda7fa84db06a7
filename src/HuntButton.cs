/*
 * A clickable tile that raises ButtonSelected when clicked and has methods that reveal a bad
 * image, a back image, or a prize showing a credit amount.
 */
using UnityEngine;
public class HuntButton : MonoBehaviour
{
    public event System.EventHandler ButtonSelected;

    [SerializeField]
    GameObject BadImg;


    [SerializeField]
    GameObject BackImg;


    [SerializeField]
    GameObject Prize;


    [SerializeField]
    UILabel CreditsAmount;

    public void revealBadImg()
    {
        BadImg.SetActive(true);
    }

    public void revealBackImg()
    {
        BackImg.SetActive(true);
    }

    public void revealCreditsAmount(decimal amount)
    {
        Prize.SetActive(true);
        CreditsAmount.text = amount.ToString(Game.numberFormatInt);
    }

    private void OnClick()
    {
        RaiseButtonSelected();
    }

    private void RaiseButtonSelected()
    {
        // Copying the delegate to a local first keeps a handler removed after the null check from
        // causing a null call.
        System.EventHandler buttonEvent = this.ButtonSelected;
        if(buttonEvent != null)
        {
            buttonEvent(this, System.EventArgs.Empty);
        }
    }
}
