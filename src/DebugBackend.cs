/*
 * Draws an immediate-mode overlay while activate is true, listing the game's configuration, values
 * looked up by config key, ad status, the last error, and player, purchase and stats data in a
 * scrollable area. OnGUI runs on every GUI event, so all values are read fresh each time, and the
 * X button clears activate to hide the overlay. Awake fills the shared styles, and the window size
 * is taken from the screen when the component is created.
 */
using System;
using UnityEngine;
using System.Collections;
using MiniJSON;

public class DebugBackend : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares them, and each new instance's Awake sets them again.
    /// </summary>
    private static GUIStyle labelStyle = new GUIStyle();
    private static GUIStyle backgroundStyle = new GUIStyle();

    public Vector2 scrollPosition;

    /// <summary>
    /// Captured in Awake, so a later resolution change does not resize the area, although
    /// its offset uses the live Screen values.
    /// </summary>
    private Vector2 windowSize;

    public bool activate = false;

    public GUISkin guiSkin;

    public static string LatestError = "None";
    public static string LatestStackTrace = "No Stack Trace";

    void Awake()
    {
        windowSize = new Vector2(Screen.width, Screen.height);
        labelStyle.normal.textColor = Color.green;
        // A blank texture at half the screen width and 80 percent of its height, used as the
        // background of the horizontal group below.
        backgroundStyle.normal.background = new Texture2D((int)(Screen.width * 0.5), (int)(Screen.height * 0.8));
    }

    public void OnGUI()
    {
        GUI.skin = guiSkin;

        if (!activate)
        {
            return;
        }
        // GUI.color tints everything drawn after it: black for the area, then green for the button
        // and labels.
        GUI.color = Color.black;
        // The area starts 20% across and 10% down, and is 60% by 80% of the cached size. On a
        // 1000x500 screen that is x 200, y 50, 600 by 400.
        GUILayout.BeginArea(new Rect(Screen.width * 0.2f, Screen.height * 0.1f, windowSize.x * 0.6f, windowSize.y * 0.8f));

        GUILayout.BeginHorizontal(backgroundStyle);
        GUI.color = Color.green;
        // Button returns true only on the click event, so activate goes false and nothing is drawn
        // from the next event on.
        if (GUILayout.Button("X", GUILayout.Width(44), GUILayout.Height(33)))
        {
            activate = false;
        }

        // BeginScrollView returns the new offset, and storing it back keeps the scroll position
        // between frames.
        scrollPosition = GUILayout.BeginScrollView(scrollPosition);

        GUILayout.Label(".: CURRENT GAME CONFIGURATION :.\n");
        GUILayout.Label("- Current GameName: " + App.Config.gameName);
        GUILayout.Label("- Current Server: " + App.Config.GetServerURL());
        GUILayout.Label("- Current DataPath: " + Application.dataPath + "/Resources/data/" + App.Config.ResourcesDataPath);
        GUILayout.Label("- Purchases Key: " + App.Config.Key("googlePlayKey"));
        GUILayout.Label("- No Ads Upgrade Key: " + App.Config.Key("noAdsUpgrade"));
        GUILayout.Label("- Tapjoy Key: " + App.Config.Key("tapjoyKey"));
        GUILayout.Label("- Tapjoy Secret: " + App.Config.Key("tapjoySecret"));
        GUILayout.Label("- Burstly App Id: " + App.Config.Key("burstlyAppId"));
        GUILayout.Label("- Burstly Offerwall Zone Id: " + App.Config.Key("burstlyOfferwallZoneId"));
        GUILayout.Label("- Burstly Video Zone Id: " + App.Config.Key("burstlyVideoZoneId"));
        GUILayout.Label("- Market URL: " + App.Config.Key("marketUrl"));
        GUILayout.Label("- Burstly Currency: " + App.Config.Key("burstlyCurrency"));
        GUILayout.Label("- Chartboost App Id: " + App.Config.Key("chartboostAppId"));
        GUILayout.Label("- Chartboost App Signature: " + App.Config.Key("chartboostAppSignature") + "\n");

        GUILayout.Label("- AllowedDevices: " + AllowedDevices.AllowedId);
        // This label calls InterstitialAdsEnabled on every draw, and the button below calls it
        // once more and discards the result.
        GUILayout.Label("- Ads Enabled? : " + AdsWrapper.InterstitialAdsEnabled() + "\n");

        if (GUILayout.Button("Call AdsEnabled", GUILayout.Width(150), GUILayout.Height(60)))
        {
            AdsWrapper.InterstitialAdsEnabled();
        }

        GUILayout.Label("- ERRORS:");
        GUILayout.Label("-- Last Error: " + ErrorReporter.LastError);
        GUILayout.Label("-- Last Stacktrace: " + ErrorReporter.LastStackTrace);

        GUILayout.Label("- PLAYER:");
        GUILayout.Label("-- Level: " + App.Player.level);
        GUILayout.Label("-- Experience: " + App.Player.experience);
        GUILayout.Label("-- Credits: " + App.Player.credits);
        GUILayout.Label("-- Keys: " + App.Player.Properties.keys);
        GUILayout.Label("-- Coins: " + App.Player.Properties.coins);
        GUILayout.Label("-- Powerups: " + App.Player.Properties.powerups.Count);
        GUILayout.Label("-- Eggs: " + App.Player.Properties.Eggs.Count);
        GUILayout.Label("-- Player Id: " + App.Player.id);
        GUILayout.Label("-- Support id: " + App.Player.support);
        GUILayout.Label("-- Ads Package?: " + App.Player.no_ads);
        GUILayout.Label("-- Unique Device Id: " + App.Player.uuid + "\n");

        GUILayout.Label("- PURCHASES :");
        GUILayout.Label("-- Max Item Purchased was: " + App.Player.MaxItemPurchased);
        GUILayout.Label("-- Last purchase was: " + App.Player.last_purchase);
        GUILayout.Label("-- Number of purchases: " + App.Player.NumPurchase);
        GUILayout.Label("-- Total Purchase: " + (App.Player.TotalPurchase));
        GUILayout.Label("-- Bonuses Collected: " + App.Player.bonuses_collected);
        GUILayout.Label("-- Last bonus collected was: " + App.Player.last_daily_credits);

        GUILayout.Label("-- STATISTICS:");
        // Json.Serialize turns the stats collection into a single JSON string for the label.
        GUILayout.Label("-- Player Stats: " + Json.Serialize(App.Player.PLAYER_STATS));

        // Each Begin needs its End in reverse order: scroll view, then horizontal group, then
        // area. If they don't match, Unity's layout reports errors.
        GUILayout.EndScrollView();
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }
}
