/*
 * Returns the reel scale factor configured for the current level, or 1 when no entry matches.
 */
using UnityEngine;

public class ReelsOverrideScaleByLevelName : MonoBehaviour 
{
	[System.Serializable]
	public class ReelsScaleOverrideDef
	{
		public string			levelName = string.Empty;
		public float			scaleBy = 1.0f;
	}
	public ReelsScaleOverrideDef[] reelsScaleOverride;

	public float GetScaleOverride()
	{
		foreach (ReelsScaleOverrideDef def in reelsScaleOverride)
		{
			// Names are compared lowercased; if two entries share a name, the earlier one wins.
			if (def.levelName.ToLower() == LevelManager.currentLevelName.ToLower())
			{
				return def.scaleBy;
			}
		}
		
		//default value of 1.0
		return 1.0f;
	}
}
