/*
 * Shows the current level's logo, either as a sprite from the color theme's logo atlas or as a
 * texture from the level definition. SetGame runs from whichever of Awake, Start or OnEnable
 * doWhen selects, so with OnEnable it runs again on every enable. It looks the level name up in
 * the atlas, sets the logo and "_title" sprites, then shows or hides the texture according to
 * foundLogo.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurrentMachineLogo : MonoBehaviour
{
	public UITexture machineTexture;
	public UISprite machineSprite;
	public UISprite machineTitleSprite;
	
	bool useSprites;

	public enum DoWhen
	{
		Awake,
		Start,
		OnEnable
	}
	public DoWhen doWhen;

	[SerializeField]
	private List<GameMachineUnlockSettings> gameSettings = new List<GameMachineUnlockSettings>();
	
	private void Awake ()
	{
		if (doWhen == DoWhen.Awake)
		{
			SetGame();
		}
	}

	private void Start()
	{
		if (doWhen == DoWhen.Start)
		{
			SetGame();
		}
	}

	private void OnEnable()
	{
		if (doWhen == DoWhen.OnEnable)
		{
			SetGame();
		}
	}

	public void SetGame ()
	{
		
		string gamePrefabName = App.Config.gamePathName;

		UIAtlas gameLogos = GameColorTheme.currentGameColorTheme.gameLogos;
		string machineName = LevelManager.CurrentLevel.levelName;
		
		bool foundLogo = true;		// start by assuming that we found a logo

		if (gameLogos)
		{
			// If the atlas has no sprite named after the level, the sprite is hidden and foundLogo
			// is set true, which routes to the texture branch below. If the sprite exists,
			// foundLogo is false and the texture is hidden.
			if (gameLogos.GetSprite(machineName) == null)
			{
				NGUITools.SetActive(machineSprite.gameObject, false);
				foundLogo = true;
			}
			else
			{
				
				machineSprite.atlas = gameLogos;
				NGUITools.SetActive(machineSprite.gameObject, true);
				foundLogo = false;
			}
			
			machineTitleSprite.atlas = gameLogos;
			// The title sprite is shown only when the atlas holds "<level>_title", and it is drawn
			// one depth above the logo sprite.
			NGUITools.SetActive(machineTitleSprite.gameObject, (machineTitleSprite.atlas.GetSprite(machineName + "_title") != null ) );
			machineSprite.spriteName = machineName;
			machineTitleSprite.spriteName = machineName + "_title";
			machineTitleSprite.depth = machineSprite.depth + 1;
			
			machineTitleSprite.MakePixelPerfect();
		}
		else
		{
			// With no atlas, foundLogo keeps its initial true, so the texture is shown instead.
			NGUITools.SetActive(machineSprite.gameObject, false);
			NGUITools.SetActive(machineTitleSprite.gameObject, false);
		} 
		
		// see if we should use the machine textures instead
		if (foundLogo)
		{
			NGUITools.SetActive(machineTexture.gameObject, true);
			loadTexture(machineName);
		}
		else
		{
			NGUITools.SetActive(machineTexture.gameObject, false);
		}
	}
	
	/// <summary>
	/// Assigns a texture only when a level definition exists for the name and that definition has a
	/// gameLogo. The texture used is the current level's gameLogo.
	/// </summary>
	private void loadTexture(string machineName)
	{
		LevelDefinition levelDef = LevelManager.Instance.GetLevelDefinition(machineName);

		if (levelDef)
		{
			if (levelDef.gameLogo)
			{
				Texture machinelogo = LevelManager.CurrentLevel.gameLogo;

				machineTexture.mainTexture = machinelogo;
				machineTexture.MakePixelPerfect();
				
			}
			else
			{
				Debug.LogError("No Game Logo defined in " + levelDef.levelName);
			}
		}
	}
}
