/*
 * Each enable steps to the next group and activates only that one; past the last group, all groups
 * stay hidden.
 */
using UnityEngine;

public class ToggleNextWhenActivated : MonoBehaviour
{
	public GameObject[] toggleGroups;

	private int current = -1;

	void OnEnable()
	{
		current++;
		
		for (int i=  0; i < toggleGroups.Length; i++)
		{
			NGUITools.SetActive(toggleGroups[i], i == current);
		}


	}

}
