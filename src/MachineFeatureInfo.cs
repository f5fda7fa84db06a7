/*
 * Builds localized bullet lines describing the current level's reel set and minigame, and writes
 * them to two labels. Each enum value maps to a fixed localization key, and the localized text is
 * prefixed with a bullet. Reel types without an explicit case get a key derived from the enum
 * name. Minigame values the switch doesn't list keep a placeholder key string.
 */
using UnityEngine;

public class MachineFeatureInfo : MonoBehaviour
{
	public UILabel minigameLabel;
	public UILabel reelsetLabel;

	public void SetUp()
	{
		// Needs both labels assigned and a current level, since it dereferences each of them
		// without checks.
		minigameLabel.text = SetMinGameInfo(LevelManager.CurrentLevel.miniGame);
		reelsetLabel.text = SetReelSetInfo(LevelManager.CurrentLevel.machineType);
	}

	public string SetReelSetInfo(SlotMachine.MachineType reelset)
	{
		string reelSetString = "reelset_info_error";
		switch(reelset)
		{
		// Explicit cases fix each key regardless of the enum name, so renaming an enum member
		// doesn't change its text.
		case SlotMachine.MachineType.ReelsOne:
			reelSetString = "• " + Localization.Localize("reel_one_info");
			break;
		case SlotMachine.MachineType.Stacked:
			reelSetString = "• " + Localization.Localize("reel_stacked_info");
			break;
		case SlotMachine.MachineType.Tumble:
			reelSetString = "• " + Localization.Localize("reel_tumble_info");
			break;
		case SlotMachine.MachineType.BlazingSevens:
			reelSetString = "• " + Localization.Localize("reel_blazing_sevens_info");
			break;
		case SlotMachine.MachineType.FiveStar:
			reelSetString = "• " + Localization.Localize("reel_five_star_info");
			break;
		case SlotMachine.MachineType.Knight:
			reelSetString = "• " + Localization.Localize("reel_knight_info");
			break;		
		case SlotMachine.MachineType.Pyramid:
			reelSetString = "• " + Localization.Localize("reel_pyramid_info");
			break;
		case SlotMachine.MachineType.Starburst:
			reelSetString = "• " + Localization.Localize("reel_starburst_info");
			break;
		case SlotMachine.MachineType.AtlantisCity:
			reelSetString = "• " + Localization.Localize("reel_atlantis_city_info");
			break;
		case SlotMachine.MachineType.BirthdayParty:
			reelSetString = "• " + Localization.Localize("reel_birthday_party_info");
			break;
		case SlotMachine.MachineType.Plato:
			reelSetString = "• " + Localization.Localize("reel_plato_info");
			break;
		// Both werewolf types share one key. The derived rule would give reel_werewolf2_info for
		// Werewolf2, since digits add no underscore.
		case SlotMachine.MachineType.Werewolf:
		case SlotMachine.MachineType.Werewolf2:
			reelSetString = "• " + Localization.Localize("reel_werewolf_info");
			break;
		case SlotMachine.MachineType.Casino:
			reelSetString = "• " + Localization.Localize("reel_casino_info");
			break;
		case SlotMachine.MachineType.Chicken:
			reelSetString = "• " + Localization.Localize("reel_chicken_info");
			break;
		// This key ends in "wheels", which the derived rule would not produce (it gives
		// reel_fortunate_wheel_info), so this case has to stay explicit.
		case SlotMachine.MachineType.FortunateWheel:
			reelSetString = "• " + Localization.Localize("reel_fortunate_wheels_info");
			break;
		case SlotMachine.MachineType.WaysOne:
			reelSetString = "• " + Localization.Localize("reel_ways_one_info");
			break;
		case SlotMachine.MachineType.MysteryStacks:
			reelSetString = "• " + Localization.Localize("reel_mystery_stacks_info");
			break;
		case SlotMachine.MachineType.FlamingPhoenix:
			reelSetString = "• " + Localization.Localize("reel_flaming_phoenix_info");
			break;
		case SlotMachine.MachineType.GoldenDragon:
			reelSetString = "• " + Localization.Localize("reel_golden_dragon_info");
			break;
		case SlotMachine.MachineType.WealthGod:
			reelSetString = "• " + Localization.Localize("reel_wealth_god_info");
			break;
		case SlotMachine.MachineType.SuperWoman:
				reelSetString = "• " + Localization.Localize("reel_super_woman_info");
				break;
		default:
			// Types without their own case use a key built from the enum name, passing a second
			// string that quotes that key as not found.
			string reelName = ConvertMachineNameToKeyName(reelset);
			reelSetString = "• " + Localization.Localize(reelName, "'" + reelName + "' key not found");
			break;
		}

		return reelSetString;
	}


	public string SetMinGameInfo(LevelManager.MiniGame minigame)
	{
		// Minigame values not listed below return this key string itself rather than localized
		// text. None returns an empty string, so no bullet appears.
		string minigameString = "minigame_info_error";
		switch (minigame)
		{
		case LevelManager.MiniGame.None:
			minigameString = string.Empty;
			break;
		case LevelManager.MiniGame.Catch:
			// Catch has two descriptions, chosen by whether the Catch minigame's themed atlas name
			// contains "romance" in any letter case. GrabMinigameHolder and the attribute lookup
			// must both return objects.
			if(MiniGameLoadAtlas.GrabMinigameHolder().GetAttributeFromName("Catch").themedAtlas.name.ToLower().Contains("romance"))
			{
				minigameString = "• " + Localization.Localize("minigame_catch_1_info");
			}
			else
			{
				minigameString = "• " + Localization.Localize("minigame_catch_2_info");
			}
			break;
		case LevelManager.MiniGame.Hunt:
			minigameString = "• " + Localization.Localize("minigame_hunt_info");
			break;
		case LevelManager.MiniGame.Luck:
			minigameString = "• " + Localization.Localize("minigame_luck_info");
			break;
		case LevelManager.MiniGame.Match:
			minigameString = "• " + Localization.Localize("minigame_match_info");
			break;
		case LevelManager.MiniGame.Scratch:
			minigameString = "• " + Localization.Localize("minigame_scratch_info");
			break;
		case LevelManager.MiniGame.Stairway:
			minigameString = "• " + Localization.Localize("minigame_stairway_info");
			break;
		case LevelManager.MiniGame.Tap:
			minigameString = "• " + Localization.Localize("minigame_tap_info");
			break;
		case LevelManager.MiniGame.Wheel:
			minigameString = "• " + Localization.Localize("minigame_wheel_info");
			break;
		}

		return minigameString;
	}

	/// <summary>
	/// Convert camel case name of the machine type enum to the info that's localized
	/// It's a bit hacky, but it makes the json easier to edit since we don't have to sync the enum names to the locale names
	/// We take the enum name and convert it from camel case to all lowercase with an underscore between words
	/// We then prefix that with "reel_" and suffix it with "_info" to construct the localized version of this info
	/// </summary>
	private string ConvertMachineNameToKeyName(SlotMachine.MachineType machineType)
	{
		string originalName = machineType.ToString();
		
		var builder = new System.Text.StringBuilder();
		
		// An underscore goes before every uppercase letter except the first character, so each
		// capital starts a new word, including capitals that follow each other. Example:
		// BlazingSevens becomes Blazing_Sevens and then reel_blazing_sevens_info, the same key its
		// explicit case uses.
		foreach (var c in originalName)
		{
			if (char.IsUpper(c) && builder.Length > 0)
			{
				builder.Append('_');
			}
			builder.Append(c);
		}
		
		string invertedName = builder.ToString();
		string invertedNameWithPrefixAndSuffix = "reel_" + invertedName.ToLower() + "_info";
		
		return invertedNameWithPrefixAndSuffix;
	}
}
