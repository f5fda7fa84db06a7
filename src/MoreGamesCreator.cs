/*
 * The more games screen (the MoreGames_Contents prefab): it lays out one MoreGamesItem per network
 * game under its grid, and each time it is shown it checks again which games are installed.
 */
using System.Collections.Generic;
using UnityEngine;
using pririto.plugins;

public class MoreGamesCreator : MonoBehaviour
{
	public MoreGamesItem itemPrefab;
	public UIGrid grid;

	private List<MoreGamesItem> items = new List<MoreGamesItem>();

	private void Awake()
	{
		foreach (InstalledAppsPlugin.GameApp game in InstalledAppsPlugin.GetNetworkGames())
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, itemPrefab.gameObject);
			MoreGamesItem item = go.GetComponent<MoreGamesItem>();
			item.SetParams(game);
			items.Add(item);
		}
		grid.Reposition();
	}

	private void OnEnable()
	{
		MoreGamesBonusManager.Instance.OpportuneRefresh();
		foreach (MoreGamesItem item in items)
		{
			item.CheckInstallation();
		}
	}
}
