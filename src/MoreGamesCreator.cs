/*
 * The more games screen (the MoreGames_Contents prefab): it lays out one MoreGamesItem per network
 * game under its grid, named after the game's asset name, fetching the icons not yet kept, and each time it is shown it
 * checks again which games are installed.
 */
using System.Collections.Generic;
using UnityEngine;
using pririto.net;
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
			go.name = game.GetAssetName();
			MoreGamesItem item = go.GetComponent<MoreGamesItem>();
			item.SetParams(game);
			// An icon not yet kept comes from the network's host; the item takes it (and opens its game) once it is in.
			if (!ImageRequest.ImageInLocal("networkgameicon" + game.GetAssetName()))
			{
				new ImageRequest("http://cdn.gamenetwork.example/network_games/" + game.GetAssetName(), "networkgameicon" + game.GetAssetName(), (file, texture) => item.SendMessage("LoadAsset"), false, false, true, false);
			}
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
