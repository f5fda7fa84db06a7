/*
 * Replaces this object's children with the background prefab for the configured game when it
 * starts.
 */
using UnityEngine;

public class GameBackgroundSwitcher : MonoBehaviour
{
	private void Start()
	{
		this.LoadBackground(App.Config.gamePathName);
	}
	
	public void LoadBackground(string gameName)
	{
		if (Application.isPlaying)
		{
			foreach (Transform transform in base.transform)
			{
				NGUITools.Destroy(transform.gameObject);
			}
		}
		else
		{
			// In edit mode, children are destroyed immediately, walking backwards so removals do
			// not shift the indices still to visit.
			for (int i = base.transform.childCount - 1; i >= 0; i--)
			{
				Transform transform2 = base.transform.GetChild(i);
				NGUITools.DestroyImmediate(transform2.gameObject);
			}
		}
		// A missing prefab logs a warning and leaves the object with no children.
		GameObject original = SlotsResources.Load<GameObject>("Background_" + gameName, ".prefab", true);
		if (original == null)
		{
			Debug.LogWarning("No background found (game/" + gameName + "/Background_" + gameName);
			return;
		}
		GameObject gameObject = NGUITools.AddChild(base.gameObject, original);
	}
}
