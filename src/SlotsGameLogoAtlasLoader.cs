/*
 * Points the reference atlas at the current color theme's game logos, or logs an error and stops
 * when no reference atlas is set.
 */
using UnityEngine;

public class SlotsGameLogoAtlasLoader : TournamentAtlasLoader
{

	protected override void LoadCorrectAtlas()
	{
		if( referenceAtlas == null )
		{
			Debug.LogError("UmbrellaLogoAtlasLoader. ReferenceAtlas is null");
			return;
		}

		referenceAtlas.replacement = GameColorTheme.currentGameColorTheme.gameLogos;
		referenceAtlas.MarkAsDirty();
	}

}
