/*
 * Keeps the player in step with the game server (App.ApiRequester). RequestDataFlush sends the
 * player's data (POST /api/players for a player the server does not know yet, else
 * PUT /api/players/<id>) and takes back what the server answers (id, support id, link code and
 * any newer values), then posts "OnServerSync"; a failure posts "OnServerFailed" when
 * notifyFailure is set. importProgress asks the server for the progress saved under a support id
 * and link code (POST /api/players/import), makes the player take it over and posts
 * "OnServerImportResponded", or "OnServerImportFailed".
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerHandler
{
	private static ServerHandler instance;

	public static ServerHandler Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ServerHandler();
			}
			return instance;
		}
	}

	public void RequestDataFlush(bool notifyFailure = true)
	{
		Player player = App.Player;
		Dictionary<string, object> data = player.Encode();
		data["support"] = player.support;
		data["link_code"] = player.linkCode;
		System.Action<string, Dictionary<string, object>> onResponse = (method, response) =>
		{
			if (response == null)
			{
				if (notifyFailure)
				{
					NotificationCenter.DefaultCenter.PostNotification(null, "OnServerFailed");
				}
				return;
			}
			App.Player.UpdateData(response);
			NotificationCenter.DefaultCenter.PostNotification(null, "OnServerSync");
		};
		if (string.IsNullOrEmpty(player.id) || player.id == " ")
		{
			App.ApiRequester.DoPost("/api/players", data, onResponse);
		}
		else
		{
			App.ApiRequester.DoPut("/api/players/" + player.id, data, onResponse);
		}
	}

	public void importProgress(string supportId, string linkCode)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data["support"] = supportId;
		data["link_code"] = linkCode;
		App.ApiRequester.DoPost("/api/players/import", data, (method, response) =>
		{
			if (response == null || !response.ContainsKey("id"))
			{
				NotificationCenter.DefaultCenter.PostNotification(null, "OnServerImportFailed");
				return;
			}
			// The saved progress replaces this device's: the id is taken over and the server's
			// values are trusted.
			App.Player.id = response["id"].ToString();
			App.Player.forceUpdateFromServer = true;
			App.Player.UpdateData(response);
			App.Player.SaveState();
			NotificationCenter.DefaultCenter.PostNotification(null, "OnServerImportResponded");
		});
	}
}
