/*
 * Helpers on components and transforms: get a component or add it when missing, destroy all
 * children, show or hide all children.
 */
using UnityEngine;

public static class GameObjectExtensions
{
	public static T GetOrAddComponent<T>(this Component component) where T : Component
	{
		T found = component.GetComponent<T>();
		if (found == null)
		{
			found = component.gameObject.AddComponent<T>();
		}
		return found;
	}

	public static void DestroyChildren(this Transform transform)
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(transform.GetChild(i).gameObject);
		}
	}

	public static void SetActiveChildren(this Transform transform, bool active)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			NGUITools.SetActive(transform.GetChild(i).gameObject, active);
		}
	}
}
