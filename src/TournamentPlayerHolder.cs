using UnityEngine;

public class TournamentPlayerHolder : MonoBehaviour
{

    public UILabel scoreLabel;
    public UILabel nameLabel;
    public UILabel slotNumber;
    public TweenAlpha glowTween;
    public GameObject mainPlayerGlow;
    public int positions = -1;

    /// <summary>
    /// Sets the info.
    /// </summary>
    /// <param name="pos">Position.</param>
    /// <param name="score">Score.</param>
    /// <param name="color">Color.</param>
    public void SetInfo(int pos, string score, Color color)
    {
        this.positions = pos;
        this.nameLabel.text = pos > 0 ? "P" + this.positions + ":" : "ME:";
        this.scoreLabel.text = score;
        this.nameLabel.color = color;
    }

    public void SetSlot(int num)
    {
        this.slotNumber.text = num.ToString();
    }

    /// <summary>
    /// Only for the main player.
    /// </summary>
    /// <param name="isActive">If set to <c>true</c> is active.</param>
    public void PlayerGlowSetActive(bool isActive)
    {
        NGUITools.SetActive(this.mainPlayerGlow, isActive);
    }

    /// <summary>
    /// Plays the update glow animation.
    /// </summary>
    public void PlayUpdateGlow()
    {
        this.glowTween.Reset();
        this.glowTween.Play(true);
    }
}
