/*
 * Builds the scrollable list of TournamentPlate entries from SlotsApp.Data.tournaments. It also
 * works out each tournament's buy-in, prize pool and per-rank prizes and experience. OnEnable
 * sizes the list from the data, CreatePlates rebuilds the plates when the count changed, and half
 * a second later CenterOnTarget scrolls to the plate whose name matches lastPlayedTournament. Each
 * plate is linked to the shared detailWindow, which receives the computed values when the plate is
 * clicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TournamentPanel : MonoBehaviour
{
    private const string NAME_KEY = "name";
    private const string PRIZE_POOL_KEY = "prizePool";
    private const string FEE_KEY = "fee";
    private const string ICON_KEY = "icon";
    private const string ORDER_KEY = "order";
    private const string FREE_KEY = "free";

    public GameObject platePrefab;
    public UIGrid grid;
    public TournamentDetails detailWindow;
    private const decimal payoutRake = 0.1M; // default is 10%
    private decimal[] places = new decimal[] { 1, 1, 2, 6, 40, 50 };
    private int numPlayers = 100;
    public int displayCount = 6;
    private List<TournamentPlate> plates = new List<TournamentPlate>();
    public UICenterOnTarget centerOnTarget;
    /// <summary>
    /// Set by TournamentDetails.PlayTournament and matched against plate names when centering.
    /// </summary>
    public static string lastPlayedTournament = string.Empty;

    void OnEnable()
    {
        if (SlotsApp.Data == null || SlotsApp.Data.tournaments == null)
        {
            return;
        }

        this.displayCount = SlotsApp.Data.tournaments.Count;
	        CreatePlates();
	        Invoke("CenterOnTarget", 0.5f);
    }

    public void CreatePlates()
    {
        //create
        if (this.plates.Count != this.displayCount)
        {
            //destroy
            this.DestroyPlates();

            // Plates are rebuilt only when the count changed; a same-size data update keeps the
            // old plates.
            for (int i = 0; i < this.displayCount; i++)
            {
                GameObject tempHolder = NGUITools.AddChild(this.grid.gameObject, this.platePrefab);

                TournamentPlate comp = tempHolder.GetComponent<TournamentPlate>();
                this.plates.Add(comp);
                comp.TD = this.detailWindow;

                var dictionary = SlotsApp.Data.tournaments[i];
                string tournamentName = (string)dictionary[NAME_KEY];
                decimal buyIn = System.Decimal.Parse(dictionary[FEE_KEY].ToString());
                if (MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale2_Tournament))
                {
                    // The timed sale halves the fee before any prize or experience is derived, so
                    // every payout scales with the reduced fee.
                    buyIn = buyIn/2;
                }
                string iconName = (string)dictionary[ICON_KEY];
                int order = int.Parse(dictionary[ORDER_KEY].ToString());
                // Only the key's presence matters; its value is never read.
                bool isFree = dictionary.ContainsKey(FREE_KEY);

                // Doubles every prize and experience entry below. The multiplier arrays need at
                // least 11 entries because index 10 is read. With a fee of 1000, a first-place
                // multiplier of 5 and the modifier on, first prize is 10,000.
                decimal modMult = ( MonoSingletonSelfGenerating<GameplayModifiers>.Instance.IsModifierActive( GameplayModifiers.Tournaments_Double_Prize ) ?
                        2 :
                        1 );

                // default payouts for places 1, 2, 3, 5th, 11th, and 51st and up
                decimal[] prizePerRank = new decimal[]
                {
                    ( Game.tournamentPayoutMults[0] * buyIn * modMult ),
                    ( Game.tournamentPayoutMults[1] * buyIn * modMult ),
                    ( Game.tournamentPayoutMults[2] * buyIn * modMult ),
                    ( Game.tournamentPayoutMults[4] * buyIn * modMult ),
                    ( Game.tournamentPayoutMults[10] * buyIn * modMult ),
                    0M
                };

                // default experience for places 1, 2, 3, 5th, 11th, and 51st and up
                decimal[] expPerRank = new decimal[]
                {
                    ( Game.tournamentExpMults[0] * buyIn * modMult ),
                    ( Game.tournamentExpMults[1] * buyIn * modMult ),
                    ( Game.tournamentExpMults[2] * buyIn * modMult ),
                    ( Game.tournamentExpMults[4] * buyIn * modMult ),
                    ( Game.tournamentExpMults[10] * buyIn * modMult ),
                    buyIn
                };
                
                // Doubles all six experience values, including the flat buyIn given to the last
                // rank.
                if (SpecialsManager.IsActive(SpecialsManager.double_xp_tournament))
                {
                    for(int n=0; n < expPerRank.Length; ++n)
                    {
                        expPerRank[n] = expPerRank[n] * 2;
                    }
                }
                // Multiplies only the top three ranks; with both specials active those ranks reach
                // 20 times the base.
                if (SpecialsManager.IsActive(SpecialsManager.ten_xp_top_tournament))
                {
                    for(int n = 0; n < 3; ++n)
                    {
                        expPerRank[n] = expPerRank[n] * 10;
                    }
                }

                // The pool is 100 players times the fee less 10%, so a 1000 fee gives 90,000. It
                // is computed before the half-price special, so that special lowers the shown
                // buy-in but not the pool, prizes or experience.
                decimal totalPrize = this.numPlayers * buyIn * 0.9m;

                if (SpecialsManager.IsActive(SpecialsManager.half_price_tournament))
                {
                    buyIn = buyIn * 0.5m;
                }

                comp.SetInfo(iconName, tournamentName, this.numPlayers, totalPrize , buyIn, prizePerRank, expPerRank, isFree);

                //this controls the item's position in the grid
                tempHolder.name = order + "_tournament";

                // A plate left without a level definition is treated as coming soon when clicked.
                LevelDefinition levelDef = LevelManager.getLevelDefinition(iconName);
                comp.SetLevelDefinition(levelDef);
            }

            this.grid.Reposition(false);

        }
    }

    /// <summary>
    /// Clears existing plates
    /// </summary>
    public void DestroyPlates()
    {
        if (this.plates.Count > 0)
        {
            for (int i = 0; i < this.plates.Count; i++)
            {
                var plate = this.plates[i].gameObject;
                NGUITools.Destroy(plate);
            }
            this.plates.Clear();
        }
    }

    /// <summary>
    /// Centers on a plate
    /// </summary>
    private void CenterOnTarget()
    {
        // Nothing happens when no plate matches, such as before any tournament has been played.
        TournamentPlate plate = GetPlateFromName(TournamentPanel.lastPlayedTournament);
        if (plate != null)
        {
            centerOnTarget.RecenterOnGameObject(plate.gameObject);
        }
    }

    TournamentPlate GetPlateFromName(string name)
    {
        TournamentPlate plate = null;

        if (plates.Count > 0)
        {
            for (int i = 0; i < plates.Count; i++)
            {
                // The first plate with a matching name is returned.
                if (plates[i].TournamentName == name)
                {
                    plate = plates[i];
                    break;
                }
            }
        }
        return plate;
    }
}
