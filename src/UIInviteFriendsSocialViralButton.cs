/*
 * On click, opens contact selection prefilled with the configured SMS text, email subject and
 * email body, with the recommender URL appended to the SMS and body texts.
 */
using UnityEngine;
using pririto.plugins;

public class UIInviteFriendsSocialViralButton : MonoBehaviour{
	
	string URL{
		get{
			return App.Config.recommenderUrl;
		}
	}

	public void OnClick(){
		Debug.Log("#########################################SOCIAL########################");
		ContactsPlugin.SelectContacts(true, 0, 0, "Chips", string.Empty, App.Config.smsViralText+" "+App.Config.recommenderUrl,
			App.Config.emailSubjectViralText, App.Config.emailBodyViralText+" "+App.Config.recommenderUrl);
	}
}
