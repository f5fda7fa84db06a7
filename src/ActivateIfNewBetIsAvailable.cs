using UnityEngine;

/// <summary>
/// This checks to see if the next available bet is greater than the player's amount of credits. If it is then 
/// it'll enable the target gameobject. This is so you can send the player to a deal page that'll gave them more 
/// chips so they can bet the highest allowed bet amount. Otherwise this script does nothing.
/// 
/// It should use almost the same numbers as CheckForLowCoins.
/// </summary>
public class ActivateIfNewBetIsAvailable : MonoBehaviour
{
    public static bool NewBetIsAvailable = false;

    public GameObject target;
    public bool state = true;

    void OnClick()
    {
        if (target != null && PlayerScore.NewBetIsAvailable == true)
        {
            NGUITools.SetActive(target, state);
        }
    }

}
