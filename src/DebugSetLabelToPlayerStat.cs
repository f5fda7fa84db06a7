/*
 * Each frame, writes the chosen player stat into the attached UILabel: credits in the game's
 * integer number format, or the level as plain text.
 */
using UnityEngine;

[RequireComponent (typeof (UILabel))]
public class DebugSetLabelToPlayerStat : MonoBehaviour
{
	public enum PlayerStatToShow
	{
		Credits,
		Level
	}

	private UILabel label;

	[SerializeField]
	private PlayerStatToShow playerStatToShow;

	// Use this for initialization
	void Start ()
	{
		label = GetComponent<UILabel>();
	}

	// Update is called once per frame
	void Update ()
	{
		switch(playerStatToShow)
		{
		case PlayerStatToShow.Credits:
			label.text = App.Player.credits.ToString(Game.numberFormatInt);
			break;
		case PlayerStatToShow.Level:
			label.text = App.Player.level.ToString();
			break;
		}
	}
}
