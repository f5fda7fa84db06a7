/*
 * A button that steps back one stage through StageHandler.PreviousStage and shows the logo of the
 * stage it leads to.
 */
using UnityEngine;

public class PreviousStageButton : MonoBehaviour {

    public UITexture icon;

    /// <summary>
    /// Starts at -1 so the first HandleButton call always loads an icon.
    /// </summary>
    private int stIndex = -1;
	
	/// <summary>
	/// Example: stage 3 shows the stage2 icon; stage 0 clamps the icon to stage0 and hides the
	/// button. The texture reloads only when that icon index changes.
	/// </summary>
	public void HandleButton(int stageIndex)
    {
        int iconStage = stageIndex - 1;
        iconStage = Mathf.Max(iconStage, 0);
        if (iconStage != this.stIndex)
        {
            this.stIndex = iconStage;
            this.LoadTexture(iconStage);
        }
        
        NGUITools.SetActive(this.gameObject, (stageIndex - 1) >= 0);
    }

    void OnClick()
    {
        MonoSingleton<StageHandler>.Instance.PreviousStage();
    }

    private void LoadTexture(int stageIndex)
    {
        string atlasPath = "atlas/" + SlotsApp.getGame().ToString() + "/GameLogos/" + "stage" + stageIndex;
        Texture newTexture = null;
        newTexture =  Resources.Load(atlasPath) as Texture;
        if (newTexture != null)
        {
            icon.mainTexture = newTexture;
        }
        else
        {
            Debug.LogError(atlasPath + " faild to load.");
        }
    }
}
