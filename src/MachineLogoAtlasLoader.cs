/*
 * Redirects the reference atlas to the current theme's logo atlas and marks it dirty so the
 * widgets using it refresh.
 */
using UnityEngine;

public class MachineLogoAtlasLoader : TournamentAtlasLoader
{
	protected override void LoadCorrectAtlas()
	{
		if (referenceAtlas == null)
		{
			Debug.LogError("MachineLogoAtlasLoader. ReferenceAtlas is null");
			return;
		}

		referenceAtlas.replacement = GameColorTheme.currentGameColorTheme.gameLogos;
		referenceAtlas.MarkAsDirty();
	}
}
