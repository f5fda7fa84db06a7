/*
 * Represents one tournament in the list: SetInfo stores its values and fills the icon, pool, fee
 * and player labels, and OnClick decides what a tap does. A tap shows a two-second tip when the
 * level is unavailable or the player lacks credits. Otherwise it hands the stored values to the
 * TournamentDetails window and activates it. The plate holds at most one material it created for
 * its icon texture, replacing it on each texture load and destroying it in OnDestroy.
 */
using System.Collections;
using UnityEngine;

public class TournamentPlate : MonoBehaviour
{
    private string iconName;
    private decimal totalPrize;
    private decimal buyInCost;
    private int players;
    private decimal[] prizePerRank;
    private decimal[] expPerRank;

    public GameObject freeFirstTime;
    public GameObject buyInGroup;
    public UISprite iconSprite;
    public UITexture iconTexture;
    private string tournamentName = string.Empty;

    public UISprite tipSprite;
    public GameObject tip;
    public UILabel tipLabel;
    public UILabel buyInLabel;
    public UILabel totalPrizeLabel;

    public UILabel playersLabel;
    public TournamentDetails TD;
    private bool free;
    private LevelDefinition levelDef;
    private Material createdMaterial;

    private bool isComingSoon
    {
        get
        {
            // A missing definition counts as coming soon; TournamentPanel supplies it through
            // SetLevelDefinition right after SetInfo.
            if (levelDef == null)
            {
                return true;
            }
            else if (levelDef.downloadOnly)
            {
                // for downloadable content, if we don't yet have it locally, treat as coming soon
                return (!LoadRemoteAsset.Instance.AssetLoaded(levelDef.levelName));
            }
            else
            {
                return false;
            }
        }
    }

    public string TournamentName
    {
        get
        {
            return tournamentName;
        }
    }

    /// <summary>
    /// Sets info for the tournament panel details.
    /// </summary>
    /// <param name="spriteName">Sprite name.</param>
    /// <param name="tourneyName">Tournament name.</param>
    /// <param name="numPlayers">Number of players.</param>
    /// <param name="prize">Total prize pool.</param>
    /// <param name="buyin">Buyin.</param>
    /// <param name="PrizePerRank">Prize for each rank.</param>
    /// <param name="exp">Experience for each rank.</param>
    /// <param name="isFree">Whether the tournament is free.</param>
    public void SetInfo(string spriteName, string tourneyName, int numPlayers, decimal prize, decimal buyin, decimal[] PrizePerRank,
                        decimal[] exp, bool isFree)
    {
        this.iconName = spriteName;

        this.totalPrize = prize;
        this.buyInCost = buyin;
        this.tournamentName = tourneyName;
        this.prizePerRank = PrizePerRank;

        if (this.iconSprite)
        {
            this.iconSprite.spriteName = this.iconName;
            this.iconSprite.MakePixelPerfect();
        }

        if (this.iconTexture)
        {
            loadTexture(this.iconName);
            this.iconTexture.MakePixelPerfect();
        }

        this.totalPrizeLabel.text = this.totalPrize.ToString("#,##0");
        this.buyInLabel.text = this.buyInCost.ToString("#,##0");
        this.expPerRank = exp;

        this.players = numPlayers;
        this.playersLabel.text = this.players.ToString();

        this.free = isFree;
        // Free tournaments swap the fee group for the free badge.
        NGUITools.SetActive(this.freeFirstTime, isFree);
        NGUITools.SetActive(this.buyInGroup, !isFree);
    }

    public void OnEnable()
    {
        // A ShowTip coroutine stopped by deactivation never reaches its own hide step, so the tip
        // is hidden here.
        NGUITools.SetActive(this.tip, false);
    }

    /// <summary>
    /// Raises the click event for the TournamentPlate.
    /// </summary>
    public void OnClick()
    {
        // Availability is checked before credits, so an unavailable level shows coming soon even
        // to a player who can afford it.
        if (this.isComingSoon)
        {
            StartCoroutine(ShowTip(Localization.Localize("coming_soon")));
        }
        else if (App.Player.credits >= this.buyInCost || this.free)
        {
            // The details window receives the fee as stored here, including any halving applied by
            // TournamentPanel. Activating the window afterwards triggers its OnEnable, which fills
            // the prize rows.
            this.TD.SetInfo(this.iconName, this.tournamentName, this.players, this.buyInCost, this.prizePerRank, this.expPerRank, this.free);
            NGUITools.SetActive(this.TD.gameObject, true);
        }
        else
        {
            StartCoroutine(ShowTip(Localization.Localize("not_enough_credits_upper")));
        }
    }

    /// <summary>
    /// Show a pop-up tip
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowTip(string message)
    {
        NGUITools.SetActive(this.tip, true);
        // The icon is dimmed to half alpha while the tip shows and restored after two seconds.
        if (this.iconTexture)
            this.iconTexture.alpha = 0.5f;
        this.tipLabel.text = message;
        yield return new WaitForSeconds(2);
        if (this.iconTexture)
            this.iconTexture.alpha = 1f;
        NGUITools.SetActive(this.tip, false);
    }

    /// <summary>
    /// Sets an icon to the tournament.
    /// </summary>
    /// <param name='machineName'>
    /// Machine name.
    /// </param>
    private void loadTexture(string machineName)
    {
        var currentGame = SlotsApp.getGame().ToString();

        var def = LevelManager.Instance.GetLevelDefinition(machineName);
        if (def)
        {
            var tempTex = def.gameLogo;
            if ( tempTex == null )
            {
                Debug.LogError("No Game Logo defined in : " + def.levelName);
            }

            // The previous material is destroyed only after the texture has switched to the new
            // one.
            Material oldMat = this.createdMaterial;
            Material tmpNewMat;
            if (this.iconTexture.material == null)
                tmpNewMat = new Material(Shader.Find("Unlit/Transparent Colored"));
            else
                tmpNewMat = new Material(this.iconTexture.material);

            this.iconTexture.material = tmpNewMat;
            this.createdMaterial = tmpNewMat;
            if (oldMat != null)
                Destroy(oldMat);

            this.iconTexture.mainTexture = tempTex;
        }
    }

    /// <summary>
    /// Releases the material this plate created, since a runtime-created material is not freed
    /// along with the GameObject.
    /// </summary>
    private void OnDestroy()
    {
        if (this.createdMaterial != null)
            Destroy(this.createdMaterial);
    }

    public void SetLevelDefinition(LevelDefinition def)
    {
        levelDef = def;
    }
}
