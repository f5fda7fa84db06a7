/*
 * Renders one daily-goal row for the goal at goalIndex and refreshes it each time the object is
 * enabled. Text goals and completed goals show the plain description with the button parts hidden.
 * Other goals hide the description and show a button whose colors and logo depend on the UI type:
 * Facebook is blue with white text, and Twitter uses the default grey plus a logo. The checkbox
 * follows completion, and goalButtonClick hides the goals window before dispatching the stored
 * identifier to the manager.
 */
using UnityEngine;

public class UIGoal : MonoBehaviour
{
	public GameObject checkbox;
	public UILabel description;
	public TweenScale checkBoxTween;
	public int goalIndex;

	private string identifier;

	public GameObject goalButton;
	public UILabel buttonDescription;
	public UISprite background;
	public UITexture logo;

	private enum SocialNetwork
	{
		DEFAULT,
		FACEBOOK,
		TWITTER
	}
	
	// Use this for initialization
	void OnEnable () 
	{
		UpdateItem();
	}	

	public void UpdateItem()
	{
		GoalInfo goalInfo = DailyGoalsManager.Instance.getCurrentGoalInfo(goalIndex);
		// identifier is cached, so a click dispatches the goal from the last refresh even if the
		// goal at goalIndex has changed since.
		this.identifier = goalInfo.identifier;

		if (goalInfo.uiType == GoalUIType.Text || goalInfo.completed)		// we have another goalButton that  displays cmmpleted goalss. Won't be visible with uitype - text.
		{
			// no button
			if (goalButton != null)
			{
				NGUITools.SetActive(goalButton, false);
			} 
			if (logo != null)
			{
				NGUITools.SetActive(logo.gameObject, false);
			}
			
			if (buttonDescription != null)
			{
				// we use completedGoal UI ( only description as text. Don't with add buttons
				NGUITools.SetActive(buttonDescription.gameObject, false);
			}
			description.text = goalInfo.description;
			NGUITools.SetActive(description.gameObject, true);
		}
		else
		{
			//we don't shot description - check box for some goals. We show a button with description 
			buttonDescription.text = goalInfo.description;
			if (goalInfo.uiType == GoalUIType.FacebookButton)
			{
				// Facebook button
				buttonUI(SocialNetwork.FACEBOOK);
			}
			else if (goalInfo.uiType == GoalUIType.TwitterButton)
			{
				// Twitter button
				buttonUI(SocialNetwork.TWITTER);
			}
			else
			{
				// default button
				buttonUI(SocialNetwork.DEFAULT);
			}
		}
		
		
		// A completed goal always takes the text branch above, so its checkbox is shown next to
		// the plain description.
		ShowCheckBox(goalInfo.completed);
		
	}

	private void showAnimation()
	{
		checkBoxTween.Reset();
		checkBoxTween.Play(true);
	}

	private void ShowCheckBox(bool isActive)
	{
		NGUITools.SetActive(checkbox, isActive);
	}

	
	private void goalButtonClick()
	{
        NGUITools.SetActive(ConnectionlessPopupManager.GetWindow<DailyGoalsWindow>().gameObject, false);
		DailyGoalsManager.Instance.DispatchAction(identifier);
	}
	
	private void buttonUI(SocialNetwork socialNetwork=SocialNetwork.DEFAULT)
	{
		// Every enum value has its own branch below, so these starting colors are always
		// overwritten.
		Color32 buttonColor = new Color32(222, 222, 222, 255);	//222
		Color32 hightlightColor = new Color32(222, 222, 222, 255);
		Color32 textColor = new Color32(222, 222, 222, 255);
		bool showLogo = false;
		
		
		
		if (socialNetwork == SocialNetwork.DEFAULT)
		{
			buttonColor = new Color32(0xde, 0xde, 0xde, 0xff);
			hightlightColor = new Color32(0xf0, 0xf0, 0xf0, 0xff);
			textColor = new Color32(0x33, 0x33, 0x33, 0xff);
			showLogo = false;
		} 
		if (socialNetwork == SocialNetwork.TWITTER)
		{
			buttonColor = new Color32(0xde, 0xde, 0xde, 0xff);
			hightlightColor = new Color32(0xf0, 0xf0, 0xf0, 0xff);
			textColor = new Color32(0x33, 0x33, 0x33, 0xff);
			showLogo = true;
		}
		
		if (socialNetwork == SocialNetwork.FACEBOOK)
		{
			buttonColor = new Color32(0x50, 0x7c, 0xd2, 0xff);
			hightlightColor = new Color32(0x3a, 0x7d, 0xe1, 0xff);
			textColor = new Color32(0xff, 0xff, 0xff, 0xff);
			showLogo = false;
		}	
		
		setButtonColors(buttonColor, hightlightColor, textColor, showLogo);
		
	}
	/// <summary>
	/// After coloring, the row switches to button mode: the description is hidden and goalButton
	/// and buttonDescription are shown, with each unassigned reference skipped.
	/// </summary>
	private void setButtonColors(Color32 buttonColor, Color32 hightlightColor,Color32 textColor, bool showLogo = false)
	{
		
		if (background != null)
		{
			background.color = buttonColor;
		} 
		if (goalButton != null)
		{
			// Hover and pressed share the highlight color, for example 0xf0 grey for default and
			// Twitter buttons and 0x3a7de1 for Facebook.
			goalButton.GetComponent<UIButton>().hover = hightlightColor;
			goalButton.GetComponent<UIButton>().pressed = hightlightColor;
		}
		if (buttonDescription != null)
		{
			buttonDescription.color = textColor;
		}
		if (logo != null)
		{
			NGUITools.SetActive(logo.gameObject, showLogo);
		}
		
		//description
		if (description != null)
		{
			NGUITools.SetActive(description.gameObject, false);
		}	
		
		if (goalButton != null)
		{
			NGUITools.SetActive(goalButton, true);
		} 
		if (buttonDescription != null)
		{
			NGUITools.SetActive(buttonDescription.gameObject, true);
		}	
	}
}
