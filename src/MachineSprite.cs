/*
 * Sets this object's UISprite to the machine's artwork once, when the machine is first created.
 * The sprite name is the machine name, or the machine name with "_title" for the title variant,
 * and the sprite is resized to its native pixel size.
 */
using UnityEngine;

public class MachineSprite : MachineDisplay 
{
	private UISprite _machineSprite;
	[SerializeField] bool isTitle;

	/// <summary>
	/// Looks up the UISprite on first use and reuses it after that.
	/// </summary>
	private UISprite machineSprite
	{
		get
		{
			if (_machineSprite == null)
			{
				_machineSprite = GetComponent<UISprite>();
			}
			return _machineSprite;
		}
	}
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (condition == UpdateCondition.OnFirstCreated)
		{
			loadTexture(displayRoot.MachineName);
		}
	}


	private void loadTexture(string unlockedGame)
	{
		NGUITools.SetActive(machineSprite.gameObject, true);

		string currentGame = SlotsApp.getGame().ToString();
		
		if (isTitle)
		{
			machineSprite.spriteName = unlockedGame + "_title";

			// Raises the depth by one so the title draws above sibling widgets at the same depth;
			// each call adds another step.
			machineSprite.depth++;
		}
		else
		{
			machineSprite.spriteName = unlockedGame;
		}
		
		machineSprite.MakePixelPerfect();
	}
}
