/*
 * Plays the bet prompt's visual effects. FadeOutTexts plays every tween in TweenAlphaGroup, then
 * scales the button and shows the particle container. The other methods show the max bet button or
 * the high roller jackpot, and the latter also hides the particles.
 */
using UnityEngine;

public class BetPromptEffects : MonoBehaviour {
    public GameObject particleContainer;
    public TweenScale btnScale;
    public GameObject MaxBetButton;
    public GameObject HighRollerJackpot;

    public TweenAlpha[]  TweenAlphaGroup = new TweenAlpha[0];

    public void FadeOutTexts(){
        foreach (TweenAlpha alpha in TweenAlphaGroup)
        {
            alpha.Play(true);
        }
        BurnAwayButton();
    }

    public void BurnAwayButton()
    {
        btnScale.Play(true);
        
        if (particleContainer)
        {
            NGUITools.SetActive(particleContainer, true);
        }
    }

    public void EnableMaxBet()
    {
        if(MaxBetButton){
            NGUITools.SetActive(MaxBetButton, true);
        }
    }

    private void EnableHighRollerJackpot()
    {
        if (HighRollerJackpot)
        {
            NGUITools.SetActive(HighRollerJackpot, true);
        }
        NGUITools.SetActive(particleContainer, false);
    }
}
