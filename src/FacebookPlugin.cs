/*
 * Bridges the game to the Facebook SDK and an Android Java plugin, keeping all state in static
 * fields. init starts the SDK, and its callback either asks for login or checks permissions and
 * then loads the player's name and invitable friends. _AvailableTask works as a small state
 * machine that PerformTask turns into either a login or an invite request. Successful logins and
 * invites report a daily-goal event. Profile pictures are tracked per fbid so that one download
 * can fill every avatar texture that shows the same user.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Facebook;

using MiniJSON;

using pririto.net;

public class FacebookPlugin
{
	public const string TASK_NONE = "task_none";
    public const string TASK_LOGIN = "task_login";
    public const string TASK_INVITE = "task_invite";
    /// <summary>
    /// Starts at TASK_NONE, so PerformTask does nothing until the SDK init callback or a permission
    /// check sets a task.
    /// </summary>
    private static string _AvailableTask = TASK_NONE;
    public static string AvailableTask { get { return _AvailableTask; }}
    
    private static AndroidJavaObject plugin = null;
	private static string gameObjectName;
	private static string gameName;
	
	private static bool initialized = false;

	public static string userFbid = string.Empty;
	/// <summary>
	/// Filled by getFriends with at most 50 ids; stays null until then, and PerformTask then sends
	/// the invite with no recipient list.
	/// </summary>
	private static string[] friendsIdsArray;
	
	/// <summary>
	/// Several avatar widgets can show the same user, so each fbid maps to every texture waiting
	/// for that user's picture.
	/// </summary>
	private static Dictionary<string, List<UITexture>> avatarTexturesByFbid = new Dictionary<string, List<UITexture>>();
	private static Dictionary<string, ImageRequest> imageRequestsByFbid = new Dictionary<string, ImageRequest>();

	/// <summary>
	/// Runs only once; if the Java plugin instance is null it returns before FB.Init, leaving
	/// initialized false so the dialog and user-id methods stay inert.
	/// </summary>
	public static void init(string gameObjectName, string gameName)
	{
		if (initialized)
		{
			return;
		}
		
		FacebookPlugin.gameObjectName = gameObjectName;
		FacebookPlugin.gameName = gameName;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.pririto.plugins.FacebookPlugin");			
		plugin = jc.CallStatic<AndroidJavaObject>("instance");
		
		if (plugin == null)
		{
			return;
		}

		FB.Init(initComplete, App.Config.facebook_app_id, true, true, true, false, true);

		initialized = true;
	}

	/// <summary>
	/// Called by the SDK when FB.Init finishes, for an already logged-in user or not.
	/// </summary>
	private static void initComplete()
	{
		if (FB.IsLoggedIn)
		{
			userFbid = FB.UserId;
			checkPerms();
		}
		else
		{
			_AvailableTask = TASK_LOGIN;
		}
		
		App.Tracker.track("FB" + Events.APP_LAUNCHED);
	}
	
	/// <summary>
	/// A permission query that returns no error counts as success and unlocks inviting; any error
	/// falls back to offering login again.
	/// </summary>
	private static void checkPerms()
	{
		FB.API("/me/permissions", HttpMethod.GET,
            delegate(FBResult response)
            {
                if (string.IsNullOrEmpty(response.Error))
                {
					_AvailableTask = TASK_INVITE;
					getName();
					getFriends();
                }
                else
                {
					_AvailableTask = TASK_LOGIN;
                }
            }
        );
	}

	/// <summary>
	/// Callback for FB.Login from PerformTask, which keeps the user id and also copies it to
	/// ClubManager.
	/// </summary>
	private static void loginComplete(FBResult result)
	{
        if (FB.IsLoggedIn)
		{
			ClubManager.ServerUserFbid = userFbid = FB.UserId;
			
			if (!string.IsNullOrEmpty(userFbid))
			{
				App.Player.Properties.profile_avatar_id = -2; // player avatar fb user
			}
			FB.API("/me/permissions", HttpMethod.GET,
           		delegate(FBResult response)
            	{
                	if (string.IsNullOrEmpty(response.Error))
                	{
						// _AvailableTask has not been switched yet, so the goal event still
						// carries the task that led to this login.
						var parameters = new Dictionary<string, object>
						{
							{"FacebookAvailableTask", _AvailableTask}
						};
          	  	        DailyGoalsManager.sendEvent(GoalType.Action, 0, 0, "goal_facebook_action", true, parameters);         

						ConnectToFacebook.OnCompleteLogin();
						
						// Set after OnCompleteLogin, so the next PerformTask call opens an invite
						// instead of a login.
						_AvailableTask = TASK_INVITE;
						
						getName();
						getFriends();
                	}
                	else
                	{
                	}
                }
        	);
        }
        else
        {
		}
	}

    /// <summary>
    /// Acts on whatever _AvailableTask holds: nothing, a login with email and friends permissions,
    /// or an invite.
    /// </summary>
    public static void PerformTask()
    {
        if (_AvailableTask == TASK_NONE)
        {
            return;
        }
        else if (_AvailableTask == TASK_LOGIN)
        {
            FB.Login("email,user_friends", loginComplete);
        }
        else if (_AvailableTask == TASK_INVITE)
        {
			List<string> descriptions = new List<string>();
			
			descriptions.Add("Only my true friends will click this. Are you one of them?");
			descriptions.Add("My top 5: cats, cats, cats, cats, and this game!");
			descriptions.Add("I found out how you can earn millions of credits using one weird trick! Can you?");
			descriptions.Add("Click here to see why 10 A-list celebrities will love this game!");
			descriptions.Add("You’ll never believe what I found in this game! Click here to find out!");
			descriptions.Add("What kind of friend are you really? Click here to find out!");
			descriptions.Add("Don’t abandon me! Come back to " + gameName + " now!");
			descriptions.Add("I wish we could go to Vegas together, but playing " + gameName + " is the next best thing!");
			
			// Games whose name contains "Slots" get two extra lines, so the pool grows from 8 to
			// 10 messages.
			if (gameName.Contains("Slots"))
			{
				descriptions.Add("If you have time to look at Facebook right now, you have time for a few spins! Play " + gameName + "!");
				descriptions.Add("Even cats love these Slot Machines! Find out why here!");
			}
			
			// The integer Range excludes its upper bound, so with 10 messages the index is 0 to 9.
			int descriptionIndex = UnityEngine.Random.Range(0, descriptions.Count);
			
			string description = descriptions[descriptionIndex];
			
			FacebookDelegate appRequestDelegate;
			
			if (friendsIdsArray != null && friendsIdsArray.Length > 0)
			{
				appRequestDelegate = appRequestComplete;
				FB.AppRequest(description, friendsIdsArray, null, null, null, "", "", appRequestDelegate);
			}
			else
			{
				appRequestDelegate = appRequestComplete;
				FB.AppRequest(description, null, null, null, null, "", "", appRequestDelegate);
			}
        }
    }

	/// <summary>
	/// Reports the goal only when the dialog response has a non-empty "to" list, meaning at least
	/// one friend was actually invited.
	/// </summary>
	private static void appRequestComplete(FBResult result)
	{
		if (string.IsNullOrEmpty(result.Error))
		{
			var jObj = Json.Deserialize(result.Text) as Dictionary<string, object>;
			if (jObj.ContainsKey("to"))
			{
				var invitees = jObj["to"] as List<object>;
				if (invitees.Count > 0)
				{
					var parameters = new Dictionary<string, object>
					{
						{"FacebookAvailableTask", _AvailableTask}
					};
   	        		DailyGoalsManager.sendEvent(GoalType.Action, 0, 0, "goal_facebook_action", true, parameters);
				}
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// Builds a short display name: the first name, then a space and the first letter of the last
	/// name when one is present.
	/// </summary>
	private static void getName()
	{
		FB.API("/me?fields=first_name,last_name", HttpMethod.GET,
			delegate(FBResult result)
			{
				string fbname = string.Empty;
				Debug.Log("FbSDK Get Name result.Text: " + result.Text);
				if (String.IsNullOrEmpty(result.Error))
				{
					var jObj = Json.Deserialize(result.Text) as Dictionary<string, object>;
					if (jObj.ContainsKey("first_name") && !String.IsNullOrEmpty(jObj["first_name"].ToString()))
					{
						fbname = jObj["first_name"].ToString();
						if (jObj.ContainsKey("last_name") && !String.IsNullOrEmpty(jObj["last_name"].ToString()))
						{
							fbname += " " + jObj["last_name"].ToString().Substring(0, 1);
						}
						// Overwrites the profile name only while the stored name is still the
						// default "Player", so a name the player chose is kept.
						if (!String.IsNullOrEmpty(fbname) && PlayerPrefs.GetString("player_profile_name", "Player") == "Player")
						{
							App.Player.Properties.profile_name = fbname;
						}
					}
				}
				else
				{
					Debug.LogError("FbSDK Get Name response.Error: " + result.Error);
				}
			});
	}
	
	/// <summary>
	/// Collects invitable friend ids and keeps all of them if there are 50 or fewer, otherwise
	/// fills 50 slots by rolling indices from a RandomSet.
	/// </summary>
	private static void getFriends()
	{
		FB.API("/me/invitable_friends", HttpMethod.GET,
			delegate(FBResult result)
			{
  				if (!string.IsNullOrEmpty(result.Error))
				{
					return;
				}
				
				var jObj = Json.Deserialize(result.Text) as Dictionary<string, object>;
			
				if (!jObj.ContainsKey("data"))
				{
					return;
				}
				
				var friends = jObj["data"] as List<object>;
				
				var allFriends = string.Empty;
				foreach(object friend in friends)
				{
					var f = friend as Dictionary<string, object>;
			
					// Joins ids into one comma-separated string; the trailing comma is cut below
					// before the string is split back into an array.
					allFriends = allFriends + f["id"] + ",";
				}
				
				// An empty data list leaves allFriends empty, and friendsIdsArray keeps its
				// previous value.
				if (allFriends.Length <= 0)
				{
					return;
				}
				
				allFriends = allFriends.Substring(0, allFriends.Length - 1);
				var allFriendsArray = allFriends.Split(',');
			
				if (allFriendsArray.Length <= 50)
				{
					friendsIdsArray = new string[allFriendsArray.Length];
					Array.Copy(allFriendsArray, friendsIdsArray, allFriendsArray.Length);
					return;
				}
				
				friendsIdsArray = new string[50];
				
				RandomSet rs = new RandomSet();
				for (int i = 0; i < allFriendsArray.Length; i++)
				{
					// Every friend index is added with the same weight 1.
					rs.add(i, 1);
				}
				
				for (int i = 0; i < friendsIdsArray.Length; i++)
				{
					friendsIdsArray[i] = allFriendsArray[rs.roll(false)];
				}
			});
	}

    /// <summary>
    /// Posts a single achievement URL built from the server address and does not handle the
    /// response.
    /// </summary>
    private static void unlockAchievement()
    {
        var parameters = new Dictionary<string, string>();
        string gameUrl = App.Config.GetServerURL() + "/facebook/achievements/1";

        parameters.Add("achievement", gameUrl);

        FB.API("/me/achievements", HttpMethod.POST, null, parameters);
    }

	public static void requestAppUserId()
	{
		if (!initialized)
		{
			return;
		}

		// The iOS branch does nothing, so only Android calls into the Java plugin.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			object[] parameters = new object[1]{gameObjectName};
			plugin.Call("requestAppUserId", parameters);
		}
	}
	
	/// <summary>
	/// Always returns false, whatever the plugin state.
	/// </summary>
	public static bool CanShareDialog()
	{
		return false;
	}

	public static void ShareDialog()
	{
		if (!initialized)
		{
			return;
		}
		
		// The current tick count is appended as a "v" value with "&", joining a query already in
		// the configured image path, so each share gets a distinct image URL.
		string imageUrl = App.Config.GetServerURL() + App.Config.facebookViralImage + "&v=" + DateTime.UtcNow.Ticks.ToString();
		object[] parameters = new object[3]{gameObjectName, App.Config.facebookRecommenderUrl, imageUrl };
		bool isInstalled = plugin.Call<bool>("shareDialog", parameters);
	}

	public static bool CanMessageDialog()
	{
		if (!initialized)
		{
			return false;
		}
		
		bool canDialog = plugin.Call<bool>("canMessageDialog");
		return canDialog;
	}

	public static void MessageDialog()
	{
		if (!initialized)
		{
			return;
		}
		
		// Built the same way as in ShareDialog, so each message also points at a distinct image
		// URL.
		string imageUrl = App.Config.GetServerURL() + App.Config.facebookViralImage + "&v=" + DateTime.UtcNow.Ticks.ToString();
		object[] parameters = new object[3]{gameObjectName, App.Config.facebookRecommenderUrl, imageUrl };
		bool isInstalled = plugin.Call<bool>("messageDialog", parameters);
	}
	
	/// <summary>
	/// Hides the sprite and shows a sibling "fbprofilepic" texture at the same local position and
	/// scale, reusing that sibling if it already exists.
	/// </summary>
	public static void ReplaceAvatarWithProfilePic(UISprite avatarSprite, string fbid)
	{
		if (avatarSprite == null)
		{
			return;
		}

		avatarSprite.enabled = false;

		UITexture tex = null;

		if (avatarSprite.gameObject.transform.parent.Find("fbprofilepic") == null)
		{
			GameObject tex_go = new GameObject();
			tex_go.name = "fbprofilepic";
			tex = tex_go.AddComponent<UITexture>();
			tex.shader = Shader.Find("Unlit/Transparent Colored");

			tex_go.transform.parent = avatarSprite.gameObject.transform.parent;
			tex_go.transform.localScale = new Vector3(avatarSprite.gameObject.transform.localScale.x, avatarSprite.gameObject.transform.localScale.y, avatarSprite.gameObject.transform.localScale.z);
			tex_go.transform.localPosition = new Vector3(avatarSprite.gameObject.transform.localPosition.x, avatarSprite.gameObject.transform.localPosition.y, avatarSprite.gameObject.transform.localPosition.z);
		}
		
		if (tex == null)
		{
			tex = avatarSprite.gameObject.transform.parent.Find("fbprofilepic").gameObject.GetComponent<UITexture>();
		}
		
		if (!avatarTexturesByFbid.ContainsKey(fbid))
		{
			avatarTexturesByFbid.Add(fbid, new List<UITexture>());
		}
		
		var fbprofiletextures = avatarTexturesByFbid[fbid];
		// Guards against adding the same texture twice when an avatar is refreshed repeatedly for
		// the same fbid.
		if (!fbprofiletextures.Contains(tex))
		{
			fbprofiletextures.Add(tex);
		}

		string url = "https://graph.facebook.com/" + fbid + "/picture?width=256&height=256";
		string filename = "fbavatar_" + fbid;

		ImageRequest imageRequest = null;
		if (!imageRequestsByFbid.ContainsKey(fbid))
		{
			imageRequestsByFbid.Add(fbid, imageRequest);
		}

		// The download result arrives through onImageRequestPP, keyed by the file name "fbavatar_"
		// plus the fbid.
		imageRequest = new ImageRequest(url, filename, onImageRequestPP, true, false, true, true);
	}
	
	private static void onImageRequestPP(string filename, Texture2D image)
	{
        // "fbavatar_" is 9 characters long, so cutting them off recovers the fbid used as the
        // dictionary key.
        var fbid = filename.Substring(9);
        
		var fbprofiletextures = avatarTexturesByFbid[fbid];

		var totalFbProfileTextures = fbprofiletextures.Count;
		
		// go through backwards to remove in-flight missing textures
		for (var i = totalFbProfileTextures - 1; i >= 0; i--)
		{
			// A texture destroyed while the download was running compares equal to null in Unity,
			// so it is dropped instead of being assigned.
			if (fbprofiletextures[i] == null)
            {
				fbprofiletextures.Remove(fbprofiletextures[i]);
				continue;
			}
			
			fbprofiletextures[i].mainTexture = image;
		}
	}
	
	public static void UpdateProfilePicTextures()
	{
		// Keys are collected and removed after the loop, because removing dictionary entries
		// during foreach throws.
		List<string> fbidsToRemove = new List<string>();
		
		foreach (KeyValuePair<string, ImageRequest> kv in imageRequestsByFbid) 
		{
			string fbid = kv.Key;
			ImageRequest imageRequest = kv.Value;
			
			// Only finished requests whose fbid still has registered textures are applied; every
			// other entry is left for a later call.
			if (imageRequest != null && imageRequest.completed && avatarTexturesByFbid.ContainsKey(fbid))
			{
				List<UITexture> fbprofiletextures = avatarTexturesByFbid[fbid];
				
				foreach (var fbprofiletexture in fbprofiletextures)
				{
					fbprofiletexture.mainTexture = imageRequest.imageTexture;
				}
				
				fbidsToRemove.Add(fbid);
			}
		}
		
		foreach(var fbid in fbidsToRemove)
		{
			// After the image is applied, the request is cleaned up and both maps forget the fbid,
			// so a later Replace call starts over.
			imageRequestsByFbid[fbid].Cleanup();
			imageRequestsByFbid.Remove(fbid);
			avatarTexturesByFbid.Remove(fbid);
		}
	}
	
	/// <summary>
	/// Undoes ReplaceAvatarWithProfilePic by showing the sprite again and destroying the sibling
	/// picture.
	/// </summary>
	public static void RevertProfilePicToAvatar (UISprite avatarSprite)
	{
		if (avatarSprite == null)
		{
			return;
		}

		avatarSprite.enabled = true;
		
		var fbprofilepic_go = avatarSprite.gameObject.transform.parent.Find("fbprofilepic");
		
		if (fbprofilepic_go != null)
		{
			UITexture tex = fbprofilepic_go.gameObject.GetComponent<UITexture>();
			
			if (tex != null)
			{
				// Removes the texture from every fbid list so a download that finishes later never
				// writes to a destroyed object.
				foreach (List<UITexture> fbprofiletextures in avatarTexturesByFbid.Values)
				{
					if (fbprofiletextures.Contains(tex))
					{
						fbprofiletextures.Remove(tex);
					}
				}
			}
			
			UnityEngine.Object.Destroy(avatarSprite.gameObject.transform.parent.Find("fbprofilepic").gameObject);
		}
	}
}
