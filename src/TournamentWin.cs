/*
 * Fills the tournament result popup with place, ordinal, winnings and experience, and starts the
 * exit out of tournament mode.
 */
using UnityEngine;

public class TournamentWin : MonoBehaviour
{
    public Ordinal ordinalLabel;
    public UILabel placeLabel;
    public UILabel winningsLabel;
    public UILabel expLabel;
    public UISprite icon;

    
    public void SetInfo(decimal prize, int rank, decimal exp)
    {
        this.ordinalLabel.SetOrdinalString( rank );
        this.placeLabel.text = rank.ToString();
        this.winningsLabel.text = prize.ToString("#,##0");
        this.expLabel.text = exp.ToString();
    }

    public void SetIcon(string iconName)
    {
        this.icon.spriteName = iconName;
    }

    public void ExitTournament()
    {
        // Hides this popup and restores the normal UI before the exit coroutine starts waiting on
        // other windows.
        TournamentManager.Instance.ShowTournamentWinnings(false);
        TournamentManager.Instance.ShowTournamentMode(false);
        TournamentManager.Instance.ExitToMenu();
    }

}
