/*
 * Shows a multiplier label, toggles a target object and plays paired position and scale tweens
 * forward or in reverse.
 */
using UnityEngine;

public class GoldenDragonOrb : MonoBehaviour {
    public GameObject target;
    public TweenPosition tweenPos;
    public TweenScale tweenScale;
    public UILabel multiplierLabel;
    public UISprite sprite;
    public int multiplier = 1;
    public Color effectColor = Color.cyan;

    public void SetUpLabel(int multiplier)
    {
        multiplierLabel.text = "x" + multiplier;
        this.multiplier = multiplier;
    }

    public void SetActive(bool isActive)
    {
        NGUITools.SetActive(target, isActive);
    }
   
    public void Animate (bool direction)
    {
        tweenScale.eventReceiver = gameObject;
        // Only forward playback sets the completion callback, and reverse clears it, so shrinking
        // back does not re-run the focus handling.
        tweenScale.callWhenFinished = direction ? "OnTweenComplete" : string.Empty; // to reset size
        tweenPos.Play(direction);
        tweenScale.Play(direction);
    }

    void OnTweenComplete ()
    {
        // Copies this orb's color onto the central orb before telling the UI the focus finished.
        GoldenDragonUI.Instance.centerOrb.sprite.color = sprite.color;
        GoldenDragonUI.Instance.OnFocusComplete();
    }
}
