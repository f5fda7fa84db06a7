/*
 * Builds the avatar picker grid once AvatarManager is ready. It first adds a facebook slot when a
 * facebook id is known, then one slot per avatar in list order, and wires each slot to the
 * edit-profile panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarPopulator : MonoBehaviour
{
	public UIGrid grid;
	public GameObject prefab;
	public List<AvatarSlot> avatarSlots;
	public GameObject editProfile;
	public int displayAmount = 10;

	UIAtlas avatarAtlas;

	bool isInit = false;

	void Update()
	{
		// Polls each frame until the manager is ready; isInit makes the build run only once.
		if (AvatarManager.Instance != null && AvatarManager.Instance.IsReady && !isInit) 
		{	
			isInit = true;
			// Replaces the inspector value so that every avatar gets a slot.
			displayAmount = AvatarManager.Instance.AvatarList.Count;
			LoadAvatars();
		}
	}

	public void LoadAvatars()
	{
		Debug.Log("LOADING AVATARS");


		// Restores the id from the saved offline id, and the branch below saves the current id
		// back, so the facebook slot still appears without a live login.
		if(string.IsNullOrEmpty(FacebookPlugin.userFbid) && !string.IsNullOrEmpty(App.Player.Properties.offline_fb_id))
			FacebookPlugin.userFbid = App.Player.Properties.offline_fb_id;

		if(!string.IsNullOrEmpty(FacebookPlugin.userFbid))
		{
			App.Player.Properties.offline_fb_id = FacebookPlugin.userFbid;
			GameObject newObj = NGUITools.AddChild (gameObject, prefab);
			NGUITools.SetActive (newObj, true);
			newObj.transform.localScale = prefab.transform.localScale;
			AvatarSlot script = newObj.GetComponentInChildren<AvatarSlot> ();
			script.SetAvatarSprite ("facebook", false);
			script.editProfilePanel = editProfile;
			avatarSlots.Add (script);
		}

		// Slot i shows the sprite at index i, so the slot order matches the saved avatar ids.
		for (int i=0; i<displayAmount; i++) {
			GameObject newObj = NGUITools.AddChild (gameObject, prefab);
			NGUITools.SetActive (newObj, true);
			newObj.transform.localScale = prefab.transform.localScale;
			AvatarSlot script = newObj.GetComponentInChildren<AvatarSlot> ();
			script.SetAvatarSprite (AvatarManager.Instance.GetSpriteFromIndex(i), false);
			script.editProfilePanel = editProfile;
			avatarSlots.Add (script);
		}
		// Lays the grid out once, after all children have been added.
		grid.Reposition (false);
	}
}
