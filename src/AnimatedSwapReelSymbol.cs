using UnityEngine;

/*
 * Animates a symbol on a slot reel while it swaps to a different symbol.
 */

public class AnimatedSwapReelSymbol : MonoBehaviour 
{
	public UISprite symbolSprite;

	// Different types of animations that can happen when swapping symbols
	// (This makes it easier to add different types of animations to symbols later on as time goes along)
	public enum AnimatedSwapStyle 
	{
		AnimatedFlipX,
	}
	private Quaternion originalRotation;
	public AnimatedSwapStyle specialSymbolType;
	private string swapSymbolTo = string.Empty;

	private int reelPosX;
	private int reelPosY;

	private bool isTopSymbol;

	void OnEnable()
	{
	}

	void Awake()
	{
		if (symbolSprite == null)
		{
			symbolSprite = gameObject.GetComponent<UISprite>();
		}
		originalRotation = transform.localRotation;
	}

	public void SetupReelPos(int posX, int posY, bool topSymbol)
	{
		reelPosX = posX;
		reelPosY = posY;
		isTopSymbol = topSymbol;
	}

	/// <summary> 
	/// We want to animate our special symbol
	/// </summary> 
	public void Play(string newSymbol)
	{
		transform.localRotation = originalRotation;
		swapSymbolTo = newSymbol;

		switch(specialSymbolType)
		{
			#region FLIP ON X AXIS
			// Standard icon flip on x-axis (more in future?)
			case AnimatedSwapStyle.AnimatedFlipX:
			{
				CancelInvoke();
				Invoke("AnimateSymbolSwapStart",0.25f);
				break;
			}
			#endregion
		}
		
	}

	private void Update ()
	{
	}

	/// <summary> 
	/// Animate the symbol swap (start)
	/// </summary> 
	private void AnimateSymbolSwapStart()
	{
		// Spin up to 90 degrees on Y-Axis - Change symbol image after (so we can't see it swap)
		Quaternion rot = Quaternion.Euler(originalRotation.eulerAngles + new Vector3(0,90,0));
		TweenRotation tw = TweenRotation.Begin(gameObject,0.2f,rot);
		tw.callWhenFinished = "AnimateSymbolSwapMidPoint";
		tw.method = UITweener.Method.EaseIn;
		tw.eventReceiver = gameObject;
	}

	/// <summary> 
	/// Middle point of animating the symbol swap
	/// </summary> 
	private void AnimateSymbolSwapMidPoint()
	{
		// Change our sprite name
		symbolSprite.spriteName = swapSymbolTo;
		symbolSprite.MakePixelPerfect();
		symbolSprite.transform.localScale = symbolSprite.transform.localScale * ReelsManager.Instance.reelDisplayConfig.symbolScale;

		Quaternion desiredRot = Quaternion.Euler(originalRotation.eulerAngles + new Vector3(0,0,0));
		TweenRotation tw = TweenRotation.Begin(gameObject,0.35f,desiredRot);
		tw.method = UITweener.Method.BounceIn;
		tw.callWhenFinished = "AnimateSymbolSwapFinished";
		tw.eventReceiver = gameObject;
		// Only properly modify our symbols if we are the top symbol - so we don't bother with "incorrect" symbols unnecessarily
		if(isTopSymbol && ReelsManager.Instance.reels[reelPosX].reel2DSymbolStrips[0] != null)
		{
			ReelsManager.Instance.reels[reelPosX].reel2DSymbolStrips[0].SwapSymbol(reelPosY,swapSymbolTo, false);
		}
	}

	/// <summary> 
	/// Last part of animating the symbol swap
	/// </summary> 
	private void AnimateSymbolSwapFinished()
	{
		if(!isTopSymbol)
		{
			WinBoxes.Instance.GetWinBoxHighlighter(reelPosX, reelPosY).SwapTopSprite(swapSymbolTo);
		}

		// Adding funcitonality for locking symbols in casino machines, after swapize
		if (SlotsEngine.Instance.machine.type == SlotMachine.MachineType.Casino)
		{
			WinBoxHighlighter winBoxHighlighter = WinBoxes.Instance.GetWinBoxHighlighter(reelPosX, reelPosY);
			WinBoxes.Instance.LockSymbol(reelPosX, reelPosY, true, true, true);

			if (winBoxHighlighter)
			{
				winBoxHighlighter.reelSymbolLockEffect.ShowLocked(true);
			}
		}
	}
}
