/*
 * On click, opens the contacts plugin's friend picker with invite messages that embed the
 * serialized URL, and in one of them the free Android app name from App.Config.
 */
using UnityEngine;
using pririto.plugins;

public class UIInviteFriendsSocialViralButtonDIYURL : MonoBehaviour
{
    [SerializeField]string URL = "http://invite.example";

    public void OnClick ()
    {
        Debug.Log( "#########################################SOCIAL########################" );
        ContactsPlugin.SelectContacts(true, 0, 0, "Chips", "Select Friends and Press Send", "I think you'll like this game: " + URL, 
            "I think you'll like this game.", "Here's the link if you'd like to try it: " + App.Config.Free_Android.appName + " " + URL );
    }
}
