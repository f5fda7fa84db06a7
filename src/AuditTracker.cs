/*
 * Draws a full-screen debug overlay of audit event counters while activate is true. OnGUI lays out
 * a header with a close button, and LogEvents adds one column per entry of App.Tracker.Trackers.
 * Each column holds the tracker's type name, a Clear button and a scroll list of event names with
 * their counts. Styles are built once in Awake. The area rectangle is recomputed on every OnGUI
 * pass, so it follows screen size changes. GUI.color is set to black before each background-styled
 * group and back to white or green before that group's contents.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuditTracker : MonoBehaviour 
{
	/// <summary>
	/// Checked at the top of OnGUI. The X button sets it back to false, which hides the overlay.
	/// </summary>
	public bool activate = false;
	public GUISkin guiskin;
	private Rect areaRect;

	private GUIStyle labelStyle = new GUIStyle();
	private GUIStyle listStyle = new GUIStyle();
	private GUIStyle counterStyle = new GUIStyle();
	private GUIStyle backgroundStyle = new GUIStyle();
	
	/// <summary>
	/// One scroll offset per tracker column, for the first five trackers. The offset must persist
	/// across frames because GUILayout.BeginScrollView returns the updated value each pass.
	/// </summary>
	private Vector2 scrollPosition0 = Vector2.zero;
	private Vector2 scrollPosition1 = Vector2.zero;
	private Vector2 scrollPosition2 = Vector2.zero;
	private Vector2 scrollPosition3 = Vector2.zero;
	private Vector2 scrollPosition4 = Vector2.zero;

	void Awake()
	{
		this.areaRect = new Rect(10, 10, Screen.width - 20, Screen.height - 20);
		
		this.labelStyle.alignment = TextAnchor.UpperCenter;
		this.labelStyle.normal.textColor = Color.green;
		
		this.listStyle.fontSize = 20;
		this.listStyle.alignment = TextAnchor.MiddleLeft;
		this.listStyle.normal.textColor = Color.white;
		
		this.counterStyle.alignment = TextAnchor.MiddleRight;
		this.counterStyle.fontSize = 20;
		this.counterStyle.normal.textColor = Color.white;

		// The background texture is sized to the screen at Awake time.
		this.backgroundStyle.normal.background = new Texture2D(Screen.width - 20, Screen.height - 20);
	}

	void Start() 
	{
		
	}
	
	void OnGUI()
	{
		if (!this.activate)
			return;

		GUI.skin = this.guiskin;
		
		this.areaRect.Set(10, 10, Screen.width - 20, Screen.height - 20);

		GUI.color = Color.black;

		GUILayout.BeginArea(this.areaRect);
		
			GUILayout.BeginHorizontal(this.backgroundStyle);
			
				GUI.color = Color.white;

				if (GUILayout.Button("X", GUILayout.Width(70), GUILayout.Height(70)))
					activate = false;

				GUILayout.Label("Audit Tracking Events:", this.labelStyle);
			
			GUILayout.EndHorizontal();
			
			GUI.color = Color.black;

			GUILayout.BeginHorizontal(this.backgroundStyle);

				this.LogEvents();

			GUILayout.EndHorizontal();
			
		GUILayout.EndArea();
	}
	
	private void LogEvents()
	{
		// Builds one vertical column per tracker, in list order, inside the horizontal group
		// opened by OnGUI.
		List<Tracker> trackers = App.Tracker.Trackers;
		
		for (int index = 0; index < trackers.Count; ++index)
		{
			GUI.color = Color.black;

			GUILayout.BeginVertical(this.backgroundStyle);
			
				GUI.color = Color.black;

				GUILayout.BeginHorizontal(this.backgroundStyle);

					GUI.color = Color.white;

					GUILayout.Label(trackers[index].GetType().ToString());
			
					if (GUILayout.Button("Clear", GUILayout.MinHeight(60), GUILayout.MinWidth(70)))
					{
						// Resets that tracker's counts; the change shows on the next GUI pass.
						trackers[index].ClearCounters();
					}
				
				GUILayout.EndHorizontal();

				GUI.color = Color.white;

				// Picks the stored scroll offset by column index, so each of the first five
				// columns scrolls on its own.
				switch(index)
				{
					case 0:
						this.scrollPosition0 = GUILayout.BeginScrollView(this.scrollPosition0);
						break;
					case 1:
						this.scrollPosition1 = GUILayout.BeginScrollView(this.scrollPosition1);
						break;
					case 2:
						this.scrollPosition2 = GUILayout.BeginScrollView(this.scrollPosition2);
						break;
					case 3:
						this.scrollPosition3 = GUILayout.BeginScrollView(this.scrollPosition3);
						break;
					case 4:
						this.scrollPosition4 = GUILayout.BeginScrollView(this.scrollPosition4);
						break;
				}
			
				Dictionary<string, int> dict = trackers[index].EventCounter;
				
				foreach (KeyValuePair<string, int> pair in dict)
				{
					GUI.color = Color.black;

					GUILayout.BeginHorizontal(this.backgroundStyle);
				
						GUI.color = Color.green;
					
						// Events counted at least once are drawn green, and events still at zero
						// are drawn white.
						if (pair.Value == 0)
						{
							GUI.color = Color.white;
						}

						GUILayout.Label(pair.Key, this.listStyle);
						GUILayout.Label(pair.Value.ToString(), this.counterStyle);
					
					GUILayout.EndHorizontal();
				}

				GUILayout.EndScrollView();
	
			GUILayout.EndVertical();
		}
	}
}
