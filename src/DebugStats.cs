/*
 * Shows a full-screen debug table of per-level slot statistics read from PlayerPrefs, with one
 * column per statistic and one row per level from the scene's LevelManager. Start finds the
 * LevelManager once and sizes two cache arrays to its level count. Each OnGUI pass fills those
 * arrays in the "Total Spent" and "Total Won" columns before the percentage columns read them, so
 * the column order matters. An X button deactivates this object.
 */
using UnityEngine;




public class DebugStats : MonoBehaviour 
{	
	public GUISkin guiSkin;
	
	private LevelManager levelManager;
	/// <summary>
	/// Sum of spin, free-spin and mini-game winnings per level, rewritten each OnGUI pass and
	/// reused by the "RTP Total" column.
	/// </summary>
	private float[] totalWon;
	/// <summary>
	/// Amount spent per level, rewritten each OnGUI pass; every percentage column divides by it.
	/// </summary>
	private float[] totalSpent;

	private Vector2 scrollPosition = new Vector2();
	private Vector2 windowSize;


	// Use this for initialization
	public void Start () 
	{
		levelManager = FindObjectOfType(typeof(LevelManager)) as LevelManager;

		// The arrays stay null when no LevelManager exists; OnGUI then shows only a message and
		// never touches them.
		if(levelManager != null)
		{
			totalWon 		= new float[levelManager.levels.Length];
			totalSpent 		= new float[levelManager.levels.Length];	
		}
	}
	
	// Update is called once per frame
	public void Update () 
	{
	
	}
	
	public void OnGUI()
	{
		// Taken every pass, so the area and scroll view follow screen size changes.
		windowSize = new Vector2(Screen.width, Screen.height);
		GUI.skin = guiSkin;

		GUILayout.BeginArea(new Rect(0, 0, windowSize.x, windowSize.y));
		GUILayout.BeginHorizontal(GUILayout.Width(windowSize.x));

		scrollPosition = GUILayout.BeginScrollView(this.scrollPosition, GUILayout.Width(this.windowSize.x), GUILayout.Height(this.windowSize.y));

		if(GUILayout.Button("X", GUILayout.Width(44), GUILayout.Height(33)))
		{
			NGUITools.SetActive(gameObject, false);
		}

		if(levelManager == null)
		{
			GUILayout.Box("No levelmanager found");
		}
		else
		{
			GUILayout.BeginHorizontal();
			GUILayout.BeginVertical();

			GUILayout.Box ("Level");

			for(int i = 0; i < levelManager.levels.Length; i++)
			{
				GUILayout.Box(levelManager.levels[i].levelName);
			}

			GUILayout.EndVertical();
			GUILayout.BeginVertical();

			GUILayout.Box ("Spins");

			for(int i = 0; i < levelManager.levels.Length; i++)
			{
				// A missing key reads as 0, so a level never played shows "0".
				GUILayout.Box(PlayerPrefs.GetInt("totalSpins_" + levelManager.levels[i].levelName).ToString("n0"));
			}

			GUILayout.EndVertical();
			GUILayout.BeginVertical();

			GUILayout.Box ("Total Spent");

			for(int i = 0; i < levelManager.levels.Length; i++)
			{
				// Must run before the percentage columns below, which divide by this cached value.
				totalSpent[i] = PlayerPrefs.GetFloat("totalSpent_" + levelManager.levels[i].levelName);
				GUILayout.Box(totalSpent[i].ToString(Game.numberFormatInt));
			}

			GUILayout.EndVertical();
			GUILayout.BeginVertical();

			GUILayout.Box ("Total Won");

			for(int i = 0; i < levelManager.levels.Length; i++)
			{
				float spin 	= PlayerPrefs.GetFloat("totalWon_" + levelManager.levels[i].levelName, 0);
				float freeSpins 	= PlayerPrefs.GetFloat("totalWonFreeSpins_" + levelManager.levels[i].levelName, 0);
				float minigame 		= PlayerPrefs.GetFloat("totalWonMiniGame_" + levelManager.levels[i].levelName, 0);
				
				// A missing key adds 0 through the explicit default, so a level with only spin
				// wins still totals correctly.
				totalWon[i] = spin + freeSpins + minigame;
				GUILayout.Box(totalWon[i].ToString(Game.numberFormatInt));
			}

			GUILayout.EndVertical();
			GUILayout.BeginVertical();

			GUILayout.Box ("Spin Wins");

			for(int i = 0; i < levelManager.levels.Length; i++)
			{
				float percent 	= 0.0F;

				// The guard leaves 0% for a level with nothing spent, which avoids a division by
				// zero.
				if(totalSpent[i] > 0)
				{
					// Uses only the base-spin winnings; for example 150 won over 200 spent gives
					// 75, shown as "75%" by the "##0.#" format, and 12.34 shows as "12.3%".
					percent = (PlayerPrefs.GetFloat("totalWon_" + levelManager.levels[i].levelName) / totalSpent[i]) * 100.0F;
				}

				GUILayout.Box(percent.ToString("##0.#") + "%");
			}


			GUILayout.EndVertical();
			GUILayout.BeginVertical();

			GUILayout.Box ("Free Spins");

			for(int i = 0; i < levelManager.levels.Length; i++)
			{
				float percent 	= 0.0F;

				if(totalSpent[i] > 0)
				{
					percent = (PlayerPrefs.GetFloat("totalWonFreeSpins_" + levelManager.levels[i].levelName) / totalSpent[i]) * 100.0F;
				}

				GUILayout.Box(percent.ToString("##0.#") + "%");
			}

			GUILayout.EndVertical();
			GUILayout.BeginVertical();

			GUILayout.Box ("Mini game");

			for(int i = 0; i < levelManager.levels.Length; i++)
			{
				// Mini-game play count, shown in brackets before the mini-game return percentage.
				int times		= PlayerPrefs.GetInt("totalPlaysMiniGame_" + levelManager.levels[i].levelName);
				float percent 	= 0.0F;

				if(totalSpent[i] > 0)
				{
					percent = (PlayerPrefs.GetFloat("totalWonMiniGame_" + levelManager.levels[i].levelName) / totalSpent[i]) * 100.0F;
				}

				GUILayout.Box("(" + times.ToString("n0") + ") " + percent.ToString("##0.#") + "%");
	
			}

			GUILayout.EndVertical();
			GUILayout.BeginVertical();

			GUILayout.Box ("RTP Total");

			for(int i = 0; i < levelManager.levels.Length; i++)
			{
				float percent 	= 0.0F;

				if(totalSpent[i] > 0)
				{
					// Uses the combined winnings, so this column is the sum of the three
					// percentage columns before it, up to rounding.
					percent = (totalWon[i] / totalSpent[i]) * 100.0F;
				}

				GUILayout.Box(percent.ToString("##0.#") + "%");
			}

			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
		}

		GUILayout.EndScrollView();

		GUILayout.EndHorizontal();
		GUILayout.EndArea();


	}

	public void CloseWindow()
	{
		// SendMessageUpwards calls an "OnDoubleClick" method on this object and each of its
		// ancestors.
		SendMessageUpwards("OnDoubleClick");	
	}
}
