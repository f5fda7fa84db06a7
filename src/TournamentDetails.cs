/*
 * Shows the details window for one chosen tournament and starts it. TournamentPlate calls SetInfo
 * to store the icon name, title, buy-in, player count and per-rank prize and experience arrays,
 * and to fill most labels. It then activates this object so OnEnable fills the prize rows and
 * re-enables the start button. PlayTournament disables that button, records the buy-in and
 * tournament name in static fields, and asks MachineStateManager to launch the slot named by the
 * icon.
 */
using UnityEngine;

public class TournamentDetails : MonoBehaviour
{
    private decimal buyIn;
    private int players;
    private decimal[] prizePerRank;
    private decimal[] expPerRank;

    public UISprite spriteIcon;
    public UITexture textureIcon;
    private string spriteName = string.Empty;
    public UILabel nameLabel;
    private string tournamentName = string.Empty;
    public UILabel buyinLabel;
    public UILabel playersLabel;
    /// <summary>
    /// Number of rank rows SetPrizes fills; creditLabels and xpLabels must each hold at least this
    /// many entries.
    /// </summary>
    public int displayCount = 4;
    public UILabel[] creditLabels = new UILabel[4];
    public UILabel[] xpLabels = new UILabel[4];
    private bool free;
    private Material createdMat;

    public GameObject tournamentPanelUI; // Window the player uses to select tournament types

    public Collider buttonCollider; // The 'Start' button that begins the tournament

    void OnEnable()
    {
        // Null until SetInfo has run, so an enable before any selection leaves the prize rows
        // untouched.
        if (prizePerRank != null)
        {
            SetPrizes();
        }


        if (buttonCollider != null)
        {
            // Enable the button collider
            buttonCollider.enabled = true;
        }
        else
        {
            Debug.LogWarning("TournamentDetails.cs cannot control the button collider because it is missing. This can produce error messages when the button gets double clicked");
        }
    }

    /// <summary>
    /// Set the info of tournament when selected.
    /// </summary>
    /// <param name="iconSpriteName">Icon sprite name.</param>
    /// <param name="tourneyName">Tournament name.</param>
    /// <param name="numPlayers">Number of players.</param>
    /// <param name="buyInCost">Cost to participate.</param>
    /// <param name="prizes">Prizes.</param>
    /// <param name="exp">Experience awarded.</param>
    public void SetInfo(string iconSpriteName, string tourneyName, int numPlayers, decimal buyInCost, decimal[] prizes,
                        decimal[] exp, bool isFree)
    {
        this.spriteName = iconSpriteName;
        if (this.spriteIcon != null)
        {
            this.spriteIcon.spriteName = this.spriteName;
            this.spriteIcon.MakePixelPerfect();
        }
        if (this.textureIcon != null)
        {
            // Swaps in a new material carrying the level logo before the pixel-perfect resize.
            loadTexture(spriteName);
            textureIcon.MakePixelPerfect();
        }

        this.tournamentName = tourneyName;

        this.nameLabel.text = this.tournamentName;
        this.buyIn = buyInCost;
        // Free tournaments show the localized free text instead of the fee; otherwise a fee of
        // 12500 is shown as 12,500.
        this.buyinLabel.text = (isFree ? Localization.Localize("free!") : this.buyIn.ToString("#,##0"));
        
        // Prize labels are not written here; SetPrizes fills them on the next OnEnable.
        this.prizePerRank = prizes;
        this.expPerRank = exp;
        

        this.players = numPlayers;
        this.playersLabel.text = this.players.ToString();

        this.free = isFree;
    }
    /// <summary>
    /// Set the tournament Bool to true and play the tournment.
    /// </summary>
    public void PlayTournament()
    {
        // Turned off on the first press so a double click cannot launch twice; OnEnable turns it
        // back on.
        if (buttonCollider != null)
        {
            // Disable the button collider
            buttonCollider.enabled = false;
        }

        Game.tournamentBuyin = this.buyIn;

        if (MachineStateManager.Instance != null)
        {
            // The icon sprite name doubles as the identifier of the slot machine to launch.
            MachineStateManager.LaunchTournamentSlot( this.spriteName, this.buyIn, this.free );
        }
        else
        {
            Debug.LogError("No machine state manager?");
        }

        // Read by TournamentPanel to re-center its list on this tournament next time it opens.
        TournamentPanel.lastPlayedTournament = this.tournamentName;
    }

    /// <summary>
    /// Sets prizes for 1st, 2nd, 3rd, and 4th place.
    /// </summary>
    private void SetPrizes()
    {
        for (int i = 0; i < displayCount; i++)
        {
            // Ranks past the end of the arrays get blank text: a 3-entry prize array with
            // displayCount 4 leaves the fourth row empty.
            creditLabels[i].text = (i < prizePerRank.Length ? prizePerRank[i].ToString("#,##0") : string.Empty);
            xpLabels[i].text = (i < expPerRank.Length ? expPerRank[i].ToString("#,##0") : string.Empty);
        }
    }

    private void loadTexture(string machineName)
    {
        var currentGame = SlotsApp.getGame().ToString();

        var def = LevelManager.Instance.GetLevelDefinition(machineName);

        if (def)
        {
            var tempTex = def.gameLogo;
            // A missing logo is only logged; the null texture is still assigned below.
            if (tempTex == null)
            {
                Debug.LogError("no Game Logo set for : " + def.levelName);
            }

            // Each call builds a fresh material, either copied from the current one or made from
            // the Unlit/Transparent Colored shader.
            Material tmpNewMat;
            if (this.textureIcon.material == null)
                tmpNewMat = new Material(Shader.Find("Unlit/Transparent Colored"));
            else
                tmpNewMat = new Material(this.textureIcon.material);

            this.textureIcon.material = tmpNewMat;
            // Only the most recently created material is kept; the one from the previous call is
            // destroyed after the swap.
            if (createdMat != null)
                Destroy(createdMat);
            createdMat = tmpNewMat;
            this.textureIcon.mainTexture = tempTex;
        }
    }

}
