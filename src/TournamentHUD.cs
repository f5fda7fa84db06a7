using System;
using System.Collections.Generic;
using UnityEngine;

public class TournamentHUD : MonoBehaviour
{
    public Ordinal placeOrdinal;
    public UILabel handsLabel;
    public UILabel chipsLabel;
    public UILabel placeLabel;
    public GameObject holderPrefab;
    public UIGrid grid;
    public Color otherPlayersColor = Color.green;
    public Color mainPlayerColor = Color.red;
    public int displayCount = 8;
    private List<TournamentPlayerHolder> playerHolders = new List<TournamentPlayerHolder>();

    void Awake()
    {
        this.CreatePlayerHolders();
    }

    /// <summary>
    /// Method to create UI holders with position and chips.
    /// </summary>
    public void CreatePlayerHolders()
    {
        for (int i = 0; i < this.displayCount; i++)
        {
            GameObject tempHolder = NGUITools.AddChild(this.grid.gameObject, this.holderPrefab);
            tempHolder.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            tempHolder.name = i + "_tournamentPlayer";
            TournamentPlayerHolder comp = tempHolder.GetComponent<TournamentPlayerHolder>();
            comp.SetSlot(i + 1);
            playerHolders.Add(comp);
        }
        this.grid.Reposition(false);
    }

    /// <summary>
    /// Sets positions and chips.
    /// </summary>
    /// <param name="positions">Ranking of all players.</param>
    /// <param name="chipAmounts">Chips.</param>
    /// <param name="mainPlayerPosition">Position of the main player.</param>
    /// <param name="mainPlayerChips">Chips of the main player.</param>
    public void SetEveryPositionAndChips(int[] positions, decimal[] chipAmounts,
                                         int mainPlayerPosition, int mainPlayerChips)
    {
        if (positions.Length == playerHolders.Count)
        {
            for (int i = 0; i < positions.Length; i++)
            {
                if (this.playerHolders[i].positions != positions[i])
                {
                    this.playerHolders[i].PlayUpdateGlow();
                }

                // If not main player
                if (positions[i] > 0)
                {
                    this.playerHolders[i].SetInfo(positions[i], chipAmounts[i].ToString("#,##0"), this.otherPlayersColor);
                    this.playerHolders[i].slotNumber.color = Color.white;
                    this.playerHolders[i].PlayerGlowSetActive(false);
                }
                else
                {
                    this.playerHolders[i].SetInfo(positions[i], chipAmounts[i].ToString("#,##0"), this.mainPlayerColor);
                    this.playerHolders[i].slotNumber.color = Color.yellow;
                    this.playerHolders[i].PlayerGlowSetActive(true);
                }
            }

            // Main player chips (Credits)
            this.chipsLabel.text = mainPlayerChips.ToString("#,##0");

            // Main player position (position only)
            this.placeLabel.text = mainPlayerPosition.ToString();

            // Ordinal (ie 'th', 'rd', etc)
            this.placeOrdinal.SetOrdinalString( mainPlayerPosition );
        }
        else
        {
            Debug.Log("Positions.Length do not match the playerChipLabel.Length");
        }
    }

    /// <summary>
    /// Method to set and update the hands.
    /// </summary>
    /// <param name="amount">Amount.</param>
    public void SetHands(int amount)
    {
        this.handsLabel.text = amount.ToString() + "/40";
    }

}
