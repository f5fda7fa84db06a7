/*
 * Shows the player's level on a label, refreshed every physics step. With setToPreviousLevel it
 * shows one less, so level 7 reads "6" and level 1 reads "0".
 */
using UnityEngine;

public class SetLabelToPlayerLevel : MonoBehaviour
{
    private UILabel uiLabel;
    public bool setToPreviousLevel;

    public void Start() 
    {
        uiLabel = gameObject.GetComponent(typeof(UILabel)) as UILabel;
    }

    public void Update()
    {
    }

    public void FixedUpdate()
    {
        if (setToPreviousLevel)
        {
            uiLabel.text = (App.Player.level - 1).ToString();
        }
        else
        {
            uiLabel.text = App.Player.level.ToString();
        }
    }
}
