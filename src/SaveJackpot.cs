/*
 * On exit, stores Game.jackpot under a fixed high-roller key in high-roller mode, and otherwise
 * stores the linked UIJackpot's jackpot under the current level name.
 */
using UnityEngine;

public class SaveJackpot : MonoBehaviour {

	public UIJackpot jackpot;

    public void SaveJackpotOnExit()
    {
		if(HighRollerManager.isEnabled)
		{
			if(Game.jackpot!=null)
			{
				JackPots.ModifyAdd("HighRollerJackpot", Game.jackpot);
			}
		}
		else
		{
			if(jackpot!=null)
			{
				jackpot.SaveJackPot();
			}
		}
    }
        	
}
