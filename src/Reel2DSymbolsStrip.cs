/*
 * Builds and drives the visible symbol column of one reel, using NGUI children under two root
 * transforms. Init, called after Awake has found the engine and colour set, creates numberOfRows +
 * 2 foreground symbols and, when a background tile prefab is configured, matching background
 * tiles, so that one extra slot sits above and one below the visible rows. Callers address rows by
 * position, and the code adds one to reach the array slot, so position -1 and position
 * numberOfRows are the two peripheral slots. A separate pool of scrolling symbols, grown on demand
 * and never shrunk, is laid out beyond the strip to show upcoming symbols during a scroll.
 */
using System.Collections.Generic;
using UnityEngine;

public class Reel2DSymbolsStrip : MonoBehaviour
{
    /// <summary>
    /// Indexed by array slot, not by row position: slot = position + 1.
    /// </summary>
    ReelSymbol[] symbols;
    /// <summary>
    /// Stays empty when no background tile prefab is configured, so every use is guarded by the
    /// same prefab check.
    /// </summary>
    UISprite[] symbolBackgrounds;

    AnimatedSwapReelSymbol[] symbolAnimatedSwap;
    AnimatedSpinReelSymbol[] symbolAnimatedSpin;
    
    public Transform symbolsRoot;
    public Transform symbolBackgroundsRoot;
    [HideInInspector]
    public Reel reel;
    
    SymbolColorSet symbolColorSet;
    SlotsEngine slotsEngine;

    /// <summary>
    /// Caches the engine singleton and the first SymbolColorSet in the scene; Init and SetSymbol
    /// read both, so Awake must run first.
    /// </summary>
    public void Awake()
    {
        symbolColorSet = FindObjectOfType(typeof(SymbolColorSet)) as SymbolColorSet;
        slotsEngine = SlotsEngine.Instance;
    }

    /// <summary>
    /// Instantiates every slot and places it on a grid centred on the strip. Calling it twice adds
    /// a second set of children, because nothing created earlier is removed.
    /// </summary>
    public void Init(Reel parentReel)
    {
        reel = parentReel;
        
        float scale = ReelsManager.Instance.reelDisplayConfig.symbolScale;                                                  // how big the symbols are
        // Row pitch is symbolSpacing times symbolAspectRatio; SetScrollingSymbols computes the
        // same value so the scrolling symbols line up with these rows.
        float spacing = ReelsManager.Instance.reelDisplayConfig.symbolSpacing * ReelsManager.Instance.reelDisplayConfig.symbolAspectRatio; // row height (where to put the symbols)

        symbols = new ReelSymbol[slotsEngine.machine.numberOfRows + 2];
        symbolBackgrounds = new UISprite[slotsEngine.machine.numberOfRows + 2];

        symbolAnimatedSwap = new AnimatedSwapReelSymbol[slotsEngine.machine.numberOfRows + 2];
        symbolAnimatedSpin = new AnimatedSpinReelSymbol[slotsEngine.machine.numberOfRows + 2];
        
        for (int i = 0; i < symbols.Length; i++)
        {
            GameObject symbolObj = NGUITools.AddChild(symbolsRoot.gameObject, ReelsManager.Instance.reelSymbolPrefab.gameObject);
            symbols[i] = symbolObj.GetComponent<ReelSymbol>();
            if (!symbols[i])
            {
                Debug.LogError("Reel2DSymbolsStrip - could not get ReelSymbol on symbol " + symbolObj.name + ". Reel: " + gameObject.name);
            }
            
            // Centres the slots around y = 0: with 3 rows there are 5 slots, ystep runs -2..2, and
            // since y = -spacing * ystep, slot 0 lands highest at +2 * spacing and slot 4 lowest
            // at -2 * spacing.
            float ystep = i - (symbols.Length - 1) / 2.0f;

            if(reel == null)
            {
                Debug.LogError("reel is null", gameObject);
            }
            symbols[i].transform.localPosition = new Vector3(0, -spacing * ystep, 0) + reel.foregroundOffset;
			symbols[i].SetOriginalPosition ();

            if (ReelsManager.Instance.reelDisplayConfig.backgroundTilePrefab)
            {
                symbolObj = NGUITools.AddChild(symbolBackgroundsRoot.gameObject, ReelsManager.Instance.reelDisplayConfig.backgroundTilePrefab);

                symbolBackgrounds[i] = symbolObj.GetComponent<UISprite>();
                if (!symbolBackgrounds[i])
                {
                    Debug.LogError("Reel2DSymbolsStrip - could not get UI sprite on symbol BACKGROUND " + symbols[i].name + ". Reel: " + gameObject.name);
                }

                // Backgrounds share the foreground's row offsets but use the reel's separate
                // backgroundOffset.
                symbolBackgrounds[i].transform.localPosition = new Vector3(0, -spacing * ystep, 0) + reel.backgroundOffset;
                symbolBackgrounds[i].gameObject.name = "s-BG" + i;
                symbolBackgrounds[i].depth = 100;
            }

            symbolAnimatedSwap[i] = symbols[i].GetComponent<AnimatedSwapReelSymbol>();
            symbolAnimatedSpin[i] = symbols[i].GetComponent<AnimatedSpinReelSymbol>();

            // Row index is i - 1, so slot 0 reports row -1 and the last slot reports row
            // numberOfRows.
            symbolAnimatedSwap[i].SetupReelPos(parentReel.reelNumber, i - 1, false);
        }
    }

    public ReelSymbol GetSymbolByIndex(int index)
    {
        return symbols[index];
    }

    /// <summary>
    /// Position is a row index (-1 .. numberOfRows), shifted by one to reach the array slot.
    /// </summary>
    public void SetSymbol(string spriteName, int position)
    {
        int symbolNo = position + 1;

        // Snaps the whole strip back to its rest position before the new sprite is shown.
        gameObject.transform.localPosition = Vector3.zero;

        symbols[symbolNo].gameObject.name = "s" + symbolNo + "_" + spriteName;

        // Draw priority is modifier + slot + 200: row 0 holding a line symbol gets 5 + 1 + 200 =
        // 206, a non-line symbol in the same row gets 211, so non-line symbols draw above line
        // symbols and lower rows draw above higher ones.
        int priorityModifier = slotsEngine.machine.IsLineSymbol(spriteName) ? 5 : 10;
        
        symbols[symbolNo].SetSprite(spriteName, priorityModifier + symbolNo + 200);

        if (ReelsManager.Instance.reelDisplayConfig.backgroundTilePrefab)
        {
            symbolBackgrounds[symbolNo].transform.localScale = ReelsManager.Instance.reelDisplayConfig.backgroundTilePrefab.transform.localScale;

            symbols[symbolNo].SetBackground(symbolBackgrounds[symbolNo].GetComponent<UISprite>());

            // Background colour is only tinted when a SymbolColorSet was found in Awake; otherwise
            // the tile keeps its current colour.
            if(symbolColorSet)
            {
                symbolBackgrounds[symbolNo].color = symbolColorSet.GetColor(spriteName);
            }
        }
    }

    public void SetAlpha(float alpha)
    {
        for (int i = 0; i < symbols.Length; i++)
			symbols[i].SetAlpha(alpha);
    }

    public void FadeIn()
	{
	}

	/// <summary>
	/// Hiding and showing only happen when WinBoxes is set to hide the background symbol during
	/// highlighting; otherwise both calls do nothing.
	/// </summary>
	public void HideSymbol(int pos)
	{
        if (WinBoxes.Instance.hideBackgroundSymbolWhenHighlighting)
        {
            setSymbolActive(pos, false);
        }
	}

	public void ShowSymbol(int pos)
	{
        if (WinBoxes.Instance.hideBackgroundSymbolWhenHighlighting)
        {
            setSymbolActive(pos, true);
        }
	}

    /// <summary>
    /// Toggles only the two extra slots, first and last, leaving the visible rows untouched.
    /// </summary>
    public void SetPeripherierySymbolsVisible(bool state = true)
    {
        NGUITools.SetActive(symbols[0].gameObject, state);
        NGUITools.SetActive(symbols[symbols.Length - 1].gameObject, state);

        if(ReelsManager.Instance.reelDisplayConfig.backgroundTilePrefab != null)
        {
            NGUITools.SetActive(symbolBackgrounds[0].gameObject, state);
            NGUITools.SetActive(symbolBackgrounds[symbolBackgrounds.Length - 1].gameObject, state);
        }
    }

    void setSymbolActive(int pos, bool state)
    {
        NGUITools.SetActive(symbols[pos + 1].gameObject, state);
    }

	/// <summary>
	/// A non-animated swap sets the sprite at once; an animated swap needs an
	/// AnimatedSwapReelSymbol on that slot and does nothing if there is none.
	/// </summary>
	public void SwapSymbol (int pos, string to, bool animated)
	{
        if (!animated)
        {
            symbols[pos + 1].SetSprite(to);
            return;
        }

        if (symbolAnimatedSwap[pos + 1])
        {
            symbolAnimatedSwap[pos + 1].Play(to);
        }
	}

    public ReelSymbol[] getSymbols()
    {
        return symbols;
    }


    /// <SCROLLING>
    List<ReelSymbol> scrollingSymbols = new List<ReelSymbol>();
    /// <summary>
    /// The sign of symbolsCount picks the direction and its size how many pooled symbols are shown;
    /// 0 hides them all. With 3 rows, count 4 and offset 0, stepOffset is 3, symbols 4..7 are read
    /// from the machine and placed at y = -3, -4, -5, -6 spacings. With count -2, stepOffset is -1,
    /// symbols -2 and -3 are read and placed at +3 and +4 spacings.
    /// </summary>
    public void SetScrollingSymbols(int symbolsCount, int offset = 0)
    {
        int absCount = System.Math.Abs(symbolsCount);
        int sign = System.Math.Sign(symbolsCount);
        PoolSymbols(absCount);

        float spacing = ReelsManager.Instance.reelDisplayConfig.symbolSpacing * ReelsManager.Instance.reelDisplayConfig.symbolAspectRatio;
        int stepOffset = sign < 0 ? -1 : slotsEngine.machine.numberOfRows;
        stepOffset += offset;
        float initialPositionStep = -spacing * slotsEngine.machine.numberOfRows * sign;

        for (int i = 0; i < scrollingSymbols.Count; i++)
        {
            // Pool entries beyond the requested count are deactivated rather than destroyed, so
            // they can be reused by a later call.
            if (i >= absCount)
            {
                NGUITools.SetActive(scrollingSymbols[i].gameObject, false);
                continue;
            }
            NGUITools.SetActive(scrollingSymbols[i].gameObject, true);

            string spriteName = slotsEngine.machine.GetSymbol(reel.reelNumber, stepOffset + i * sign + sign);
            scrollingSymbols[i].SetSprite(spriteName);

            float ystepOffset = i * -spacing * sign + initialPositionStep;

            scrollingSymbols[i].transform.localPosition = new Vector3(0, ystepOffset, 0) + reel.foregroundOffset;
        }
    }

    /// <summary>
    /// Only grows the pool; a smaller count leaves existing scrolling symbols in place.
    /// </summary>
    public void PoolSymbols(int count)
    {
        if (count > scrollingSymbols.Count)
        {
            for (int i = scrollingSymbols.Count; i < count; i++)
            {
                GameObject go = NGUITools.AddChild(symbolsRoot.gameObject, ReelsManager.Instance.reelSymbolPrefab.gameObject);
                go.name = "scrollingSymbol " + i;
                ReelSymbol destination = go.GetComponent<ReelSymbol>();
                scrollingSymbols.Add(destination);

            }
        }
    }


}
