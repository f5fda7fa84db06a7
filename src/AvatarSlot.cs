/*
 * A single selectable avatar tile. SetAvatarSprite shows either the facebook profile picture or an
 * atlas sprite. A click writes that choice to AvatarManager, closes the picker and opens the
 * edit-profile panel.
 */
using UnityEngine;

public class AvatarSlot : MonoBehaviour
{
	public UISprite icon;
	public int selectionIndex;
	[HideInInspector]
	public GameObject editProfilePanel;

	bool isFacebook = false;

	void OnClick()
	{	
		SendSelection ();
		if(editProfilePanel)
			editProfilePanel.SetActive (true);
	}

	public void SendSelection()
	{
		// A facebook tile sends the fixed name, since its icon's sprite name is not an avatar
		// name.
		if (isFacebook)
			AvatarManager.Instance.PlayerAvatar = "facebook";
		else
			AvatarManager.Instance.PlayerAvatar = icon.spriteName;

		AvatarManager.Instance.SelectionWindowSetActive (false);
	}

	void GetGameAvatars()
	{


	}

	public void SetAvatarSprite(string mName, bool makePixelPerfect)
	{
		// With no known facebook id, "facebook" is treated as an ordinary atlas sprite name, and
		// SetSprite logs a warning if the atlas has no sprite by that name.
		if (mName == "facebook" && !string.IsNullOrEmpty(ClubManager.ServerUserFbid)) {
			isFacebook = true;
			FacebookPlugin.ReplaceAvatarWithProfilePic (icon, ClubManager.ServerUserFbid);
		} else {
			isFacebook = false;
			FacebookPlugin.RevertProfilePicToAvatar (icon); 

			GetGameAvatars ();
			SetSprite (icon, mName, makePixelPerfect);
		}
	}

	void SetSprite(UISprite mSprite, string mName, bool makePixelPerfect)
	{
		// An unknown name keeps the previous sprite and skips MakePixelPerfect; a known name also
		// renames the icon's GameObject.
		if(mSprite.atlas.GetSprite(mName) != null)
		{
			mSprite.name = mName;
			mSprite.spriteName = mName;
		}
		else
		{
			Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + mSprite.atlas.name + " Check to see if the correct atlas is being used");
			return;
		}
		if(makePixelPerfect)
			mSprite.MakePixelPerfect();
	}

	void SetAtlas(UISprite mSprite, UIAtlas mAtlas)
	{
		mSprite.atlas = mAtlas;
	}
}
