/*
 * Adds its own GameObject to the WindowsManager queue when activated, and hides that GameObject
 * through NGUITools when its invite-success handler runs.
 */
using System;
using UnityEngine;

/// <summary>
/// Invite group popup.
/// </summary>
public class InviteGroupPopup : MonoBehaviour
{
    public void Activate()
    {
	    WindowsManager.Instance.AddToQueue(this.gameObject);
    }
    
    void HandleSocialReceiptInviteSucceeded (object sender, System.EventArgs e)
    {
        NGUITools.SetActive(this.gameObject, false);
    }
}
