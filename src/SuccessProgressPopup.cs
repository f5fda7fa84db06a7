/*
 * OK reopens the save popup with the new progress info through SaveGameManager.
 */
using UnityEngine;

public class SuccessProgressPopup : MonoBehaviour 
{
	public void onClickOK()
	{
		SaveGameManager.Instance.showNewProgressInfo();
	}
}
