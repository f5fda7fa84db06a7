using UnityEngine;

public class UIAchievementButton : MonoBehaviour
{
    public GameObject buttonGroup;
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start()
	{
	    CheckVisibility();
	}
	
	private void CheckVisibility()
	{
        NGUITools.SetActive(buttonGroup, App.Achievements.enabledForGame);
	}
	
	/// <summary>
	/// Display the achievements on button click
	/// </summary>
    public void ButtonClicked()
    {
        AchievementsManager.DisplayAchievements();
    }
}
