/*
 * At startup, sets the assigned UITexture from one of three Resources paths. The bonus-wheel
 * collect type always gets ladyLuck; otherwise the SLR game gets ladyLuckOBA and every other game
 * gets ladyLuckSLR.
 */
using UnityEngine;

public class SetTextureBasedOnGame : MonoBehaviour{
	
	public UITexture texture;

    private string ladyLuckOBA = "textures/graphic-ladyluck_OBA-512";
    private string ladyLuckSLR = "textures/graphic-ladyluck_SLR-512";
	private string ladyLuck = "textures/graphic_ladyluck-lg";

	// Use this for initialization
	void Start () {
		SetTexture ();

	}
	
	private void SetTexture()
	{
		if (App.Config.bonusCollectType == ApplicationConfig.BonusCollectType.BonusWheel)
		{
			texture.mainTexture = Resources.Load<Texture>(ladyLuck);
			return;
		}

        if (SlotsApp.getGame() == GlobalGameNames.GameNames.SLR)
		{
            texture.mainTexture = Resources.Load<Texture>(ladyLuckOBA);
		}
		else
		{
			texture.mainTexture = Resources.Load<Texture>(ladyLuckSLR);
		}
	}
}
