/*
 * Grows a wild symbol to full reel height by tweening a panel's clip rectangle. OnEnable picks
 * start values for desiredIndex, and GoKit then drives animDelta from 0 to 1 while OnUpdateAnimate
 * turns each value into a clip range. DetectAvailableSprite chooses between one tall sprite and
 * several single sprites.
 */
using System;
using System.Linq;
using UnityEngine;

public class FullSymbolGrowEffect : MonoBehaviour
{
    /// <summary>
    /// This transform should be parameterized so I don't need to use programming
    /// </summary>
    public UIPanel targetPanel;
    public TweenPosition targetTweenPos;
    public float duration = 1f;

    public Vector3 expandingFullBodyScale = new Vector3(200f, 600f, 1f);
    public Vector3 individualWildScale = new Vector3(200f, 200f, 1);

    public GoEaseType easeType;

    public int desiredIndex;

    private GoTweenConfig animationConfig;

    // value to pass to gotween library
    public float animDelta { get; set; }

    /// <summary>
    /// These start values are always overwritten in ShowFullySymbol before any tween uses them.
    /// </summary>
    float tweenStartValue = -40f;
    float clipStartValue = -0.48f;

    /// <summary>
    /// These tables are indexed by desiredIndex, which must be 0, 1 or 2.
    /// </summary>
    float[] tweenSpritePosition = new float[] {300f, 100f, -100f};
    float[] tweenClipPosition = new float[] {200f, 0f, -200f};

    public UISprite spriteFade;
    public UISprite[] wildSprites;

    public GameObject energyBG;
    public AnchorToSymbolPosition2D anchor;


    void OnEnable()
    {
        ShowFullySymbol(desiredIndex);

        SetActiveEnergyBG(true);
    }

    void OnDisable()
    {
        SetActiveEnergyBG(false);
    }

    public void SetActiveEnergyBG(bool isActive)
    {
        NGUITools.SetActive(energyBG, isActive);
    }

    void ShowFullySymbol(int index)
    {
        clipStartValue      = tweenClipPosition[index];
        tweenStartValue     = tweenSpritePosition[index];

        DoAnimation();
    }

    /// <summary>
    /// Changes the position and clipping of the sprites
    /// </summary>
    private void DoAnimation()
    {
        // animDelta is reset so each run tweens from 0 again.
        animDelta = 0;
        
        // The config is built once and then reused, so changes to easeType after the first run do
        // not reach it.
        if (animationConfig == null)
                animationConfig = new GoTweenConfig()
                .floatProp("animDelta", 1, false)   // animation value to use when lerping
                .setEaseType(easeType)
                .onUpdate(animUpdate => OnUpdateAnimate(animDelta));


        //set position values
        targetTweenPos.duration = duration; 
        
        targetTweenPos.from.y   = tweenStartValue;
        // The sprite position always ends at tweenSpritePosition[0], which is 300.
        targetTweenPos.to.y     = tweenSpritePosition[0];
        
        Go.to(this, duration, animationConfig);
    }

    /// <summary>
    /// - y value adjustment - uses GoTween library to animate the values
    /// so that we can use individually declared values instead of
    /// parameterizing in UIPosition's
    /// 
    /// GoTween doesn't have a floatTo() so I invented things with what I've got
    /// </summary>
    /// <param name="t"></param>
    private void OnUpdateAnimate(float t)
    {
        // The clip center y moves from the start value to 0; for index 2 it goes from -200,
        // reaching -100 at t = 0.5.
        float tSpriteLerp = Mathf.Lerp(clipStartValue, 0, t);
        // The clip height grows from the x of expandingFullBodyScale to its y, from 200 to 600,
        // and is 400 at t = 0.5.
        float clipLerp    = Mathf.Lerp(expandingFullBodyScale[0], expandingFullBodyScale[1], t);

        Vector4 clipRange = targetPanel.clipRange; // set this to the current clipRange
        
        // NGUI reads clipRange as center x, center y, width and height; the width stays fixed at
        // 200.
        clipRange.x = 0;
        clipRange.y = tSpriteLerp;
        clipRange.z = expandingFullBodyScale[0];
        clipRange.w = clipLerp;

        targetPanel.clipRange = clipRange; // apply back
    }

    //setting up the wild sprites
    public void DetectAvailableSprite()
    {
        for (int i=0; i < wildSprites.Length; ++i)
        {
            // The check is always made on wildSprites[0]'s atlas, whatever i is.
            if(wildSprites[0].atlas.GetListOfSprites().Contains("wi_ex")){
                if (i == 0)
                {
                    // When "wi_ex" exists, only the first sprite is shown, scaled to full-body
                    // size, and the others are hidden.
                    wildSprites[0].spriteName = "wi_ex";
                    NGUITools.SetActive(wildSprites[0].gameObject, true);
                    wildSprites[0].transform.localScale = expandingFullBodyScale;    
                }
                else
                {
                    NGUITools.SetActive(wildSprites[i].gameObject, false);
                }
            }
            else {
                // Otherwise, every sprite shows "wi" at its native pixel size.
                wildSprites[i].spriteName = "wi";
                NGUITools.SetActive(wildSprites[i].gameObject, true);
                wildSprites[i].MakePixelPerfect();
            }
        }
        spriteFade.MakePixelPerfect();
    }
}
