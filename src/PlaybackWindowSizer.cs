/*
 * Runs in edit mode too and draws, at each listed resolution, a size label and a small box just
 * inside that width-by-height corner in screen pixels. Resizing the game window until a marker
 * sits at the bottom-right corner matches that resolution. The current screen size is drawn at the
 * top left and kept in currentResolution.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PlaybackWindowSizer : MonoBehaviour
{
	static KeyValuePair<int, int>[] resolutions = new KeyValuePair<int, int>[] {
		new KeyValuePair<int, int>( 320, 240 ),
		new KeyValuePair<int, int>( 400, 240 ),
		new KeyValuePair<int, int>( 800, 480 ),
		new KeyValuePair<int, int>( 854, 480 ),
		new KeyValuePair<int, int>( 960, 540 ),
		new KeyValuePair<int, int>( 1024, 600 ),
		new KeyValuePair<int, int>( 800, 600 ),
		new KeyValuePair<int, int>( 1200, 800 ),
		new KeyValuePair<int, int>( 1200, 800 ),
		new KeyValuePair<int, int>( 1024, 768 ),
		new KeyValuePair<int, int>( 960, 640 )
	};
	
	public string currentResolution = string.Empty;

	void OnGUI() {
		GUIStyle styleRight = new GUIStyle();
		styleRight.alignment = TextAnchor.LowerRight;
		foreach ( var res in resolutions ) {
			// The 50x15 label area ends 5 pixels left of the width and at the height line, so for
			// 800x480 it spans x 745 to 795.
			GUILayout.BeginArea( new Rect( res.Key - 55, res.Value - 15, 50, 15 ) );
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label( res.Key + "x" + res.Value, styleRight, GUILayout.ExpandHeight( true ) );
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
			// The 5-pixel box sits 2 to 7 pixels inside the corner, such as 793 to 798 by 473 to
			// 478 for 800x480.
			GUI.Box( new Rect( res.Key - 7, res.Value - 7, 5, 5 ), string.Empty );
		}
		
		GUI.Label( new Rect( 0,0,50,20 ), Screen.width + "x" + Screen.height );
		// Rewritten on every GUI event, so it follows window resizes, in edit mode as well.
		currentResolution = Screen.width + "x" + Screen.height;
	}
} //class PlaybackWindowSizer
