/*
 * One entry in a level-picker grid. Setup fills labels and sprites from a LevelDefinition. A click
 * stores the level name in the static nextLevelToLoad and tells ancestor objects through
 * LevelSelected. Then, 0.2 seconds later, it hides the picker, makes the level current and loads a
 * scene.
 */
using UnityEngine;
using System;

public class DebugLevelSelectButton : MonoBehaviour
{
    public UILabel levelNameLabel;
    public UISprite buttonSprite;
    public UISprite highlightSprite;
    public UILabel reelsetLabel;
    public UILabel minigameLabel;
    public UISprite minigameBackground;
    public UISprite lockSprite;

    private string levelName = string.Empty;
    public static string nextLevelToLoad = string.Empty;

    public void Setup(LevelDefinition level)
    {
        levelName = level.levelName;
        levelNameLabel.text = level.levelName;
        reelsetLabel.text = level.machineType.ToString();

        // These machine types get an empty mini-game label and a hidden mini-game background;
        // every other type shows its mini-game name.
        switch (level.machineType)
        {
            case SlotMachine.MachineType.BlazingSevens:
            case SlotMachine.MachineType.FiveStar:
            case SlotMachine.MachineType.Knight:
            case SlotMachine.MachineType.Pyramid:
            case SlotMachine.MachineType.Starburst:
                minigameLabel.text=string.Empty;
                NGUITools.SetActive(minigameBackground.gameObject, false);
                break;
            default:
                minigameLabel.text = level.miniGame.ToString();
                break;
        }
        if (!level.IsAvailableRightNow)
        {
            // A level that is not available and still has a future release time shows a lock and
            // its release date in red. For example, 2.5 days left gives TotalDays 2.5 and locks
            // the button, while a past date leaves it unchanged.
            TimeSpan timeSpan = level.releaseDateTime - System.DateTime.Now;

            var TotalDaysLeft = timeSpan.TotalDays;

            if (TotalDaysLeft > 0)
            {
                NGUITools.SetActive(lockSprite.gameObject, true);
                minigameLabel.text = level.releaseDate;
                minigameLabel.color = Color.red;
                minigameBackground.color = Color.black;
            }
        }
        if (LevelManager.CurrentLevel.levelName == levelName)
        {
            NGUITools.SetActive(highlightSprite.gameObject, true);
        }

        buttonSprite.color = level.buttons;
    }

    void OnClick()
    {
        Invoke("ButtonClicked", 0.2f);
        // nextLevelToLoad must be set before SendMessageUpwards, because the grid's LevelSelected
        // reads it immediately.
        nextLevelToLoad = levelName;
        gameObject.SendMessageUpwards("LevelSelected");
    }

    void ButtonClicked()
    {
        DebugTweakPanel.Instance.ShowLevelSelector(false);

        LevelAtlasLoader.loadedFromMenu = true;
        LevelManager.Instance.SetCurrentLevel(levelName, true);
        string appName = Application.loadedLevelName;
        // From the menu scene, the game scene name is built from the app path name plus _Game;
        // elsewhere the current scene is reloaded with the new level set.
        if (Game.currentScene == Game.GameScenes.mainMenu)
        {
            appName = SlotsApp.GamePathName + "_Game";
        }
        SLCWrapper.LoadLevel(appName);
    }
}
