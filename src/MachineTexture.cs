/*
 * Sets a UITexture to the game logo from the machine's level definition once, when the machine is
 * first created, and optionally resizes it to pixel-perfect.
 */
using UnityEngine;

public class MachineTexture : MachineDisplay 
{
	[SerializeField] private UITexture gameTexture;
	[SerializeField] bool isTitle;
	[SerializeField] bool makePixelPerfect = true;

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (condition == UpdateCondition.OnFirstCreated)
		{
			loadTexture(displayRoot.MachineName);
		}
	}

	private void loadTexture(string unlockedGame)
	{
		LevelDefinition levelDefinition = LevelManager.getLevelDefinition(unlockedGame);
		Texture texture = null;
		
		// A missing definition or logo leaves texture null, so the UITexture below is cleared
		// rather than left unchanged.
		if (levelDefinition)
		{
			texture = levelDefinition.gameLogo;
			if (!texture)
			{
				Debug.LogError("No gameLogo defined in LevelDefinition " + levelDefinition.name);
			}
		}

		// Falls back to a UITexture on this object, and stops with an error if there is none.
		if (gameTexture == null)
		{
			gameTexture = GetComponent<UITexture>();

			if (gameTexture == null)
			{
				Debug.LogError("No UITexture assigned to MachineTexture, and one wasn't found on the object. Can't assign a texture on " + unlockedGame + "." + this.gameObject.name);
				return;
			}
		}
		
		gameTexture.mainTexture = texture;
		
		if(makePixelPerfect)
		{
			gameTexture.MakePixelPerfect();
		}
	}
}
