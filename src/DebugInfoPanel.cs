/*
 * Shows a debug readout as a vertical list of NGUI labels, one per named stat, each cloned from a
 * hidden template label and laid out by a UITable. Start builds the first entries through AddInfo.
 * Update refreshes the changing ones through UpdateInfo, which also creates any entry that is not
 * there yet. Both then call table.Reposition so the rows are laid out again as text sizes change.
 * All entries share the infoLabels map, keyed by stat name, and subclasses reuse AddInfo and
 * UpdateInfo with their own entries.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DebugInfoPanel : MonoBehaviour
{
    [SerializeField]
    public UILabel label = null;        // text label to be cloned for each new info stat
    [SerializeField]
    public UITable table = null;        // table to be resized if extra (or less) stats are shown
    private Localization localization = null;
    protected string infoText = string.Empty;
    /// <summary>
    /// One label per stat name; the name is the key for updates and for the duplicate check in
    /// AddInfo.
    /// </summary>
    protected Dictionary<string, UILabel> infoLabels = new Dictionary<string, UILabel>();

    void Start()
    {
        // Looked up once here and read by LanguageInfo on every frame.
        localization = FindObjectOfType(typeof(Localization)) as Localization;

        // The template stays hidden so only its clones show; clones copy its inactive state, which
        // is why AddInfo activates each one.
        NGUITools.SetActive(label.gameObject, false);

        AddInfo("Game Name", SlotsApp.getGame().ToString(),
            false);
        AddInfo("Platform Info", DebugGame.PlatformInfo,
            false);
        AddInfo("Current Machine/Level", CurrentLevelInfo(),
            false);
        // Going through UpdateInfo creates this entry via AddInfo, so it shows its name prefix.
        UpdateInfo("Screen Size", ScreenInfo());
        // Added without its name, but the first Update rewrites it with the default showName of
        // true, so the prefix appears from then on.
        AddInfo("Time Since Start", Time.time.ToString("n2"),
            false);
        AddInfo("System Language Info", LanguageInfo());
        AddInfo("Font Info", FontInfo());
        AddInfo("Video Ad Info", VideoAdInfo(),
            false);
        AddInfo("Ads Info", AdInfo());

        table.Reposition();
    }

    void Update()
    {
        // Only the changing stats are refreshed; game name, platform and level keep the text set
        // in Start.
        UpdateInfo("Screen Size", ScreenInfo());
        UpdateInfo("Time Since Start", Time.time.ToString("n2"));
        UpdateInfo("System Language Info", LanguageInfo());
        UpdateInfo("Font Info", FontInfo());
        UpdateInfo("Video Ad Info", VideoAdInfo(), false);
        UpdateInfo("Ads Info", AdInfo(), false);

        // Laid out again every frame because the refreshed texts can change label sizes.
        table.Reposition();
    }

    private string VideoAdInfo()
    {
        return string.Concat("[44ffff]%%%%%%% VIDEOS INFO %%%%%%%[-] \n AdsWrapper.videoRewardsAvailable(): ",
            AdsWrapper.VideoRewardsAvailable(), " ... \n ***** Application.isEditor: ",
            Application.isEditor, "\n ***** AdsWrapper.IsPurchaser(): ", AdsWrapper.IsPurchaser(), "\n ***** AdsWrapper.videoRewardsCount: ",
            AdsWrapper.videoRewardsCount, "\n SponsorPayPluginManager.OffersAvailable: ", SponsorPayPlugin.OffersAvailable);
    }

    private string AdInfo()
    {
        return string.Concat("[[44ffff]####### ADS INFO #######[-] \n AdsWrapper.initialized: ",
            AdsWrapper.initialized, "\n AdsWrapper.gamesPlayed (no-win spins): ",
            AdsWrapper.gamesPlayed, "\n AdsWrapper.gamesToShowInterstitials: ", AdsWrapper.GamesToShowInterstitials,
            "\n$%$%$%$%$%$%$%$%$%$%$ AdsWrapper.InterstitialOOCEnabled(): ", AdsWrapper.InterstitialOOCEnabled(),
            "\n AdsWrapper.InterstitialAdsEnabled(): ", AdsWrapper.InterstitialAdsEnabled(),
            " ... \n ~~~~~ AdsWrapper.initialized: ", AdsWrapper.initialized, "\n ~~~~~ AdsWrapper.IsPurchaser(): ",
            AdsWrapper.IsPurchaser(),
            "\n ~~~~~ RemoveAdsPurchasedHandler.PurchasedRemoveAds: ", RemoveAdsPurchasedHandler.PurchasedRemoveAds,
            "\n ~~~~~ AdsWrapper.specificGameLogic() [FEATURE LOCKER 'ADS']: ",
            AdsWrapper.CanShowAds(), "\nApp.Player.TotalPurchase: ", App.Player.TotalPurchase, "\n");
    }

    private string ScreenInfo()
    {
        // For example, 1920x1080 gives "1920x1080 [999999]AR: 1.778[-]", with the ratio from float
        // division rounded to three decimals.
        return Screen.width + "x" + Screen.height + " [999999]AR: " + ((float)Screen.width / (float)Screen.height).ToString("n3") + "[-]";
    }

    private string FontInfo()
    {
        // FindObjectsOfTypeAll also returns loaded font assets that are not placed in the scene,
        // so the count can exceed the fonts in use.
        var fonts = Resources.FindObjectsOfTypeAll(typeof(UIFont));
        string text = "\nUIFonts (" + fonts.Length + ")\n ";

        foreach (UIFont font in fonts)
        {
            // Dynamic is tested first, so a dynamic font with a replacement is still tagged
            // (dynamic); plain fonts get no color.
            if (font.isDynamic)
            {
                text += "[ffccdd]" + font.name + "(dynamic)[-]\n";
            }
            else if (font.replacement != null)
            {
                text += "[bbbbcc]" + font.name + "(ref)[-]\n";
            }
            else
            {
                text += font.name + "\n";
            }
        }

        return text;
    }

    private string LanguageInfo()
    {
        // The culture line pairs the culture with its parent, for example "en-US / en"; GetString
        // returns an empty string when no i18n key is stored.
        return "\nSystem Language : " + Application.systemLanguage.ToString() +
           "\n System CultureInfo : " + System.Globalization.CultureInfo.CurrentCulture.Name + " / " +
           System.Globalization.CultureInfo.CurrentCulture.Parent.Name +
           "\n System CurrentUICulture : " + System.Globalization.CultureInfo.CurrentUICulture.Name +
           "\n PlayerPrefs i18n: " + PlayerPrefs.GetString("i18n") +
           "\n Localization: " + localization.currentLanguage;
    }

    private string CurrentLevelInfo()
    {
        // Level data is read only outside the main menu; in the menu a fixed text is returned.
        if (Game.currentScene != Game.GameScenes.mainMenu)
        {
            return "\n[ff4499]" + LevelManager.CurrentLevel.levelName + "[-]" +
              "\n  [999999]price:[-] " + LevelManager.CurrentLevel.price.ToString("0.00") +
              "  [999999]hasPowerSpins:[-] " + LevelManager.CurrentLevel.hasPowerSpins.ToString() +
              "  [999999]miniGame:[-] " + LevelManager.CurrentLevel.miniGame.ToString();
        }
        else
        {
            return "(Main Menu)";
        }
    }

    private string GetActiveWindows()
    {
        return string.Concat("[999999]Active windows: [-]", OtherWindowsManager.Instance.DebugGetActiveWindowsCount(),
            "\n[999999]Queued Windows: [-]", OtherWindowsManager.Instance.DebugGetQueuedWindowsCount(),
            "\n[5555ff]",
            OtherWindowsManager.Instance.GetActiveWindowNames(),
            "[-]\n",
            OtherWindowsManager.Instance.GetQueuedWindowNames()
        );
    }

    /// <summary>
    /// Creates one row; a repeated name is logged and ignored, leaving the existing label
    /// untouched. With showName the text gets the name as a cyan prefix.
    /// </summary>
    protected void AddInfo(string name, string text, bool showName = true)
    {
        if(infoLabels.ContainsKey(name))
        {
            Debug.LogError("AddInfo() : info label " + name + " already exists. Not adding twice.");
            return;
        }

        // Clones the template under the template's own parent, so every row is a sibling of it.
        GameObject go = NGUITools.AddChild(label.transform.parent.gameObject, label.gameObject);
        // The index prefix is the count before adding, so the third entry becomes "0002 Current
        // Machine/Level" and object names sort in insertion order.
        go.name = infoLabels.Count.ToString("0000 ") + name;

        UILabel uilabel = go.GetComponent<UILabel>();
        NGUITools.SetActive(go.gameObject, true);

        if(showName)
        {
            uilabel.text = "[44ffff]" + name + " : [-]" + text;
        }
        else
        {
            uilabel.text = text;
        }

        // Sizes the new label to fit its first text.
        uilabel.MakePixelPerfect();
        infoLabels.Add(name, uilabel);
    }

    /// <summary>
    /// Rewrites an existing row's text. An unknown name is first created by AddInfo with its name
    /// shown, and the assignment below then applies this call's showName, so both paths end with
    /// the same text.
    /// </summary>
    protected void UpdateInfo(string name, string text, bool showName = true)
    {
        if(!infoLabels.ContainsKey(name))
        {
            AddInfo(name, text);
        }

        UILabel uilabel = infoLabels[name];

        if(showName)
        {
            uilabel.text = "[44ffff]" + name + " : [-]" + text;
        }
        else
        {
            uilabel.text = text;
        }
    }
}
