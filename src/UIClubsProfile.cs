/*
 * Shows and edits the player's profile name. A single button switches between edit and save. It
 * does this by rewriting its colour, its text and the UIButtonMessage function name, so each press
 * calls the other handler. Saving copies the input label's text into the profile properties and
 * the name label.
 */
using UnityEngine;

public class UIClubsProfile : MonoBehaviour {

	public UISprite playerAvatar;
	
	public UILabel nameLabel;
	public UILabel totalEarnedLabel;
	
	public UIInput editButton;
	private int playerID;

    private string edit_name_key = "edit_name";
    private string save_name_key = "save_name";

	void OnEnable () {
        // Each enable puts the button back in its edit state, whatever state it was left in.
        changeEditButton(Color.white, Localization.Localize(edit_name_key), "OnEditButton");
		OpenProfile();
	}
	
	public void OpenProfile (int ID = -1) {
		playerID = ID;
		this.gameObject.SetActive(true);
		nameLabel.text = App.Player.Properties.profile_name;
	}
	
	public void OnEditButton () {
        changeEditButton(Color.green, Localization.Localize(save_name_key), "OnSaveButton");
	}

	public void OnSaveButton () {
        changeEditButton(Color.white, Localization.Localize(edit_name_key), "OnEditButton");
		editButton.selected = false;
		App.Player.Properties.profile_name = editButton.label.text;
		// OnSubmit writes the same text to profile_name again and also updates nameLabel.
		OnSubmit(editButton.label.text);
	}

    private void changeEditButton (Color color, string text, string functionName)
    {
        editButton.gameObject.GetComponentInChildren<UISlicedSprite>().color = color;
        editButton.gameObject.GetComponentInChildren<UILabel>().text = text;
        editButton.gameObject.GetComponent<UIButtonMessage>().functionName = functionName;
    }

	public void OnSubmit(string newName)
	{
		App.Player.Properties.profile_name = newName;
		nameLabel.text = newName;
	}
	
	// examples:  
	//			SetAvatarSprite("mona_login_avatar", false);
	//			SetAvatarSprite("dora_login_avatar", true);
	public void SetAvatarSprite(string mName, bool makePixelPerfect)
	{
		SetSprite(playerAvatar,mName,makePixelPerfect);
	}
	
	private void SetSprite(UISprite mSprite, string mName, bool makePixelPerfect)
	{
		// An unknown sprite name leaves the sprite untouched and also skips MakePixelPerfect. A
		// known name is set as both the object name and the sprite name.
		if(mSprite.atlas.GetSprite(mName) != null)
		{
			mSprite.name = mName;
			mSprite.spriteName = mName;
		}
		else//name not found
		{
			return;
		}
		
		if(makePixelPerfect)
		{
			mSprite.MakePixelPerfect();
		}
	}
	
	private void SetAtlas(UISprite mSprite, UIAtlas mAtlas)	
	{
		mSprite.atlas = mAtlas;
	}
}
