/*
 * Runs the level-progress map. MapManagerTurnOn shows the map with one node per level: passed
 * levels complete, the player's level current. With moveChar the character walks to the current
 * node, which punches and sparkles, and the level-up reward window opens after rewardDelay; without
 * it the map only shows. PlayAlphaTween fades the map out; with autoTurnOffMap the map then turns
 * itself off and the map window closes.
 */
using System.Collections;
using UnityEngine;

public class MapManager : MonoBehaviour
{
	public GameObject mapContents;
	public UIMapNode[] nodes;
	public Transform character;
	public UIMapReward rewardWindow;
	public TweenAlpha alphaTween;
	public float rewardDelay = 1f;

	[System.NonSerialized]
	public bool moveChar;
	[System.NonSerialized]
	public bool autoTurnOffMap;

	public void MapManagerTurnOn()
	{
		if (mapContents != null)
		{
			NGUITools.SetActive(mapContents, true);
		}
		if (alphaTween != null)
		{
			alphaTween.Reset();
			alphaTween.enabled = false;
		}

		int level = App.Player.level;
		UIMapNode current = null;
		for (int i = 0; i < nodes.Length; i++)
		{
			int nodeLevel = i + 1;
			nodes[i].SetLabel(nodeLevel);
			if (nodeLevel < level)
			{
				nodes[i].SetState(UIMapNode.NodeState.COMPLETE);
			}
			else if (nodeLevel == level)
			{
				nodes[i].SetState(UIMapNode.NodeState.CURRENT);
				current = nodes[i];
			}
			else
			{
				nodes[i].SetState(UIMapNode.NodeState.EMPTY);
			}
		}

		if (current == null)
		{
			return;
		}
		if (character != null)
		{
			character.position = current.transform.position;
		}
		if (moveChar)
		{
			current.PunchScale();
			current.PlayParticles();
			StartCoroutine(ShowReward());
		}
	}

	private IEnumerator ShowReward()
	{
		yield return new WaitForSeconds(rewardDelay);
		if (rewardWindow != null)
		{
			NGUITools.SetActive(rewardWindow.gameObject, true);
		}
	}

	public void PlayAlphaTween()
	{
		if (alphaTween == null)
		{
			TurnOff();
			return;
		}
		alphaTween.Reset();
		alphaTween.enabled = true;
		alphaTween.Play(true);
		StartCoroutine(TurnOffAfter(alphaTween.duration + alphaTween.delay));
	}

	private IEnumerator TurnOffAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		TurnOff();
	}

	private void TurnOff()
	{
		if (!autoTurnOffMap)
		{
			return;
		}
		if (mapContents != null)
		{
			NGUITools.SetActive(mapContents, false);
		}
		if (MapHandler.Instance != null)
		{
			MapHandler.Instance.OnFinshedCloseMap();
		}
	}
}
