/*
 * Keeps the list of avatar sprite names taken from an atlas, and keeps the player's chosen avatar
 * in step with two UI sprites and the saved player properties. On Awake it points the atlas at the
 * current color theme's avatar atlas, then builds the list and shows the current avatar, after
 * which IsReady becomes true. The name "facebook" maps to id -2 and shows a profile picture on
 * both icons instead of an atlas sprite. Setting PlayerAvatar stores the avatar's index on the
 * player, saves state and refreshes both icons.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarManager : MonoBehaviour
{
	public UIAtlas avatarAtlas;
	public UISprite playerIcon;
	public UISprite playerIcon2;
	public GameObject avatarSelection;

	/// <summary>
	/// Sprite names in atlas order; an avatar's saved id is its position in this list, so the atlas
	/// order defines the id mapping.
	/// </summary>
	List<string> avatarList = new List<string>();

	string playerAvatar = string.Empty;

	bool isReady = false;
	/// <summary>
	/// Singleton cache, filled by a scene search on first access; it stays null while no instance
	/// exists.
	/// </summary>
	private static AvatarManager mIntance = null;

	public static AvatarManager Instance
	{
		get
		{	
			if(mIntance == null)
				mIntance = (AvatarManager)FindObjectOfType(typeof(AvatarManager));
			return mIntance;
		}
	}
	private void Awake()
	{
		// The atlas replacement is set before the list is built so that GetAvatarList reads the
		// themed atlas's sprites.
		GetGameAvatars ();
		GetAvatarList ();
	}
	
	public bool IsReady
	{
		get
		{
			return isReady;
		}
	}

	public string PlayerAvatar
	{
		get
		{
			// Loads lazily from the saved id; an out-of-range id gives an empty string, so the
			// lookup is retried on the next read.
			if(string.IsNullOrEmpty(playerAvatar)==true && App.Player != null)
				playerAvatar = GetSpriteFromIndex (App.Player.Properties.profile_avatar_id);
			return playerAvatar;
		}
		set
		{	
			if(App.Player != null) {
				// A name not in the list is saved as id 0 (see GetIndexFromSprite).
				App.Player.Properties.profile_avatar_id = GetIndexFromSprite (value);
				App.Player.SaveState ();
			}
			playerAvatar = value;
			SetProfileIcon (value);
		}
	}

	void GetGameAvatars()
	{
		if (GameColorTheme.currentGameColorTheme.avatarsAtlas) 
		{	
			UIAtlas tempStuff = GameColorTheme.currentGameColorTheme.avatarsAtlas;
			avatarAtlas.replacement = tempStuff;
		}
		else
		{
			Debug.LogError("No avatar atlas defined in GameColorTheme", GameColorTheme.currentGameColorTheme);
		}
	}

	public List<string> AvatarList
	{
		get{return avatarList;}
	}

	public string GetSpriteFromIndex(int index)
	{
		// -2 is the reserved id for the facebook picture; any other id outside the list, e.g. 5
		// with three avatars, returns an empty string.
		if (index == -2)
			return "facebook";

		string mSprite = string.Empty;
		if(index>=avatarList.Count || index<0)
			return mSprite;
		mSprite = avatarList[index];
		return mSprite;
	}

	public int GetIndexFromSprite(string spriteName)
	{	
		if (spriteName == "facebook")
			return -2;

		// Unmatched names, including an empty one, fall back to 0, the first avatar; a duplicated
		// name resolves to its first position.
		int retIndex=0;
		for (int i=0; i<this.avatarList.Count; i++) {
			if(avatarList[i]==spriteName)
			{
				retIndex=i;
				break;
			}
		}
		return retIndex;
	}

	void SetProfileIcon(string SpriteName)
	{
		playerAvatar = SpriteName;

		// The facebook id is filled in this order: the stored offline id first, then FB.UserId; an
		// id already set is never overwritten.
		if(string.IsNullOrEmpty(ClubManager.ServerUserFbid) && App.Player != null && !string.IsNullOrEmpty(App.Player.Properties.offline_fb_id))
		{
			ClubManager.ServerUserFbid = App.Player.Properties.offline_fb_id;
		}
		
		if(string.IsNullOrEmpty(ClubManager.ServerUserFbid) && !string.IsNullOrEmpty(FB.UserId))
		{
			ClubManager.ServerUserFbid = FB.UserId;
		}

		// The profile picture is used only when an id is known; otherwise "facebook" falls through
		// and is set as a plain sprite name on the atlas.
		if(SpriteName == "facebook" && !string.IsNullOrEmpty(ClubManager.ServerUserFbid))
		{
			FacebookPlugin.ReplaceAvatarWithProfilePic( playerIcon, ClubManager.ServerUserFbid );
			FacebookPlugin.ReplaceAvatarWithProfilePic( playerIcon2, ClubManager.ServerUserFbid );
			return;
		}
		else
		{
			// The icons are reverted first so that an earlier profile picture does not hide the
			// atlas sprite.
			FacebookPlugin.RevertProfilePicToAvatar( playerIcon );
			FacebookPlugin.RevertProfilePicToAvatar( playerIcon2 );
		}


		if(null!=playerIcon)
		{
			playerIcon.atlas= avatarAtlas;
			playerIcon.spriteName= SpriteName;
		}
		else
		{
			Debug.LogWarning("playerIcon is null. Make sure this is correct!");
		}

		if(null!=playerIcon2)
		{
			playerIcon2.atlas= avatarAtlas;
			playerIcon2.spriteName= SpriteName;
		}
		else
		{
			Debug.LogWarning("playerIcon2 is null. Make sure this is correct!");
		}
	}

	public void SelectionWindowSetActive(bool isActive)
	{
		avatarSelection.SetActive (isActive);
	}

	void GetAvatarList()
	{
		// Collect the names of all sprites in the atlas
		for (int i=0; i<this.avatarAtlas.spriteList.Count; i++) 
		{
			avatarList.Add(this.avatarAtlas.spriteList[i].name);
		}

		//remove bigstar
		avatarList.Remove("bigstar");
		
		// With an empty atlas IsReady stays false, so components waiting on it never build.
		if(avatarList.Count>0)
		{
			// Reading PlayerAvatar loads the saved avatar; SetProfileIcon only shows it and writes
			// nothing back to the player.
			SetProfileIcon(PlayerAvatar);
			isReady = true;
		}
	}
}
