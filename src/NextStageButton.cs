/*
 * A menu button that jumps to a given stage: SetupButton records the target index and loads its
 * icon, and a click passes that index to StageHandler.ShowStage.
 */
using UnityEngine;

public class NextStageButton : MonoBehaviour
{
    public int toStageIndex;
    public UITexture icon;

    public void SetupButton(int stageIndex)
    {
        this.toStageIndex = stageIndex;
        this.LoadTexture(stageIndex);
    }

    void OnClick()
    {
        Debug.Log("Go to next stage (" + toStageIndex + ")");
        MonoSingleton<StageHandler>.Instance.ShowStage(toStageIndex);
    }

    private void LoadTexture(int stageIndex)
    {
        // Path is atlas/<game>/GameLogos/stage<N>; a missing texture logs an error and keeps the
        // previous icon.
        string atlasPath = "atlas/" + SlotsApp.getGame().ToString() + "/GameLogos/" + "stage" + stageIndex;
        Texture newTexture = null;
        newTexture = Resources.Load(atlasPath) as Texture;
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
