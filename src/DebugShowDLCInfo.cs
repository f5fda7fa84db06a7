/*
 * Clicking hides the tweak panel and shows a popup about the current level. For download-only
 * machines, the popup shows the remote package's meta text, or a note when the package has none.
 * For other levels, it says the level is not DLC.
 */
using UnityEngine;

public class DebugShowDLCInfo : MonoBehaviour {

	void OnClick()
	{
		DebugTweakPanel.Instance.ShowDebugTweakPanel(false);
		ShowDLCInfo(LevelManager.CurrentLevel);
	}

	public static void ShowDLCInfo( LevelDefinition machine )
	{
		if ( machine.downloadOnly )
		{
			string dlcInfoText = LoadRemoteAsset.Instance.GetMetaInfo( machine.levelName );
			
			if ( string.IsNullOrEmpty( dlcInfoText ) )
				dlcInfoText =	"No DLC Info in package\n\n" +
								"Older packages may not have this info.";
			
			ErrorPopup.ShowErrorPopup( "'" + machine.levelName + "' DLC Info", dlcInfoText, false, true );
		}
		else
		{
			ErrorPopup.ShowErrorPopup( "'" + machine.levelName + "' is not DLC", string.Empty, false, true );
		}
	}
}
