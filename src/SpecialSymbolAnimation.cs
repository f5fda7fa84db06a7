/*
 * Drives the highlight effect over a reel symbol: text, text glow, shadow and symbol glow sprites
 * that follow the symbol's sprite name. Awake turns the whole effect off when the reels config
 * disables special symbol FX. Otherwise it subscribes to the ReelSymbol's OnSymbolChanged event
 * and caches the tweeners, the original atlas and the text depth. On each change it swaps in the
 * jackpot atlas for "jp", hides the effect for line symbols, shows only the sprites whose "-text",
 * "-text-glow" and "-symbol-glow" variants exist, recolors the glows and replays the text
 * animation. SpecialSymbolParticleColor also reads the glow colors through GetSymbolColor.
 */
using UnityEngine;

public class SpecialSymbolAnimation : MonoBehaviour
{
	[System.Serializable]
	public class SpecialSymbolColors
	{
		//Jackpot Special Symbol 
		[SerializeField]
		public Color jpGlowColor = new Color(0.8f, 0.8f, 0.5f);
		
		//Bonus Special Symbol
		[SerializeField]
		public Color boGlowColor = new Color(1.0f, 0.1f, 0.1f);

		//Scatter Special Symbol
		[SerializeField]
		public Color scGlowColor = new Color(1.0f, 0.8f, 0.5f);

		//Wild Special Symbol
		[SerializeField]
		public Color wiGlowColor = new Color(1.0f, 0.7f, 0.5f);

	}

	public ReelSymbol		reelSymbol			;
	public UISprite			symbolSprite			;
	public UISprite			symbolSpriteGlow	;
	public Transform		textRoot			;
	public UISprite			textSprite			;
	public UISprite			textGlowSprite		;
	public UISprite			textShadowSprite	;
	public CenterOnChildSpritePadding centerOnChildSpritePadding;

	/// <summary>
	/// Fetched or added on the glow sprites in Awake; SetColors restarts them from the symbol's
	/// glow color.
	/// </summary>
	TweenColor				textGlowSpriteTweener;
	TweenColor				symbolGlowTweener;
	public Animation			textAnimation;

	[SerializeField]
	public SpecialSymbolColors defaultColors;

	public UIAtlas jackpotSpecialSymbolAtlas;
	public UIAtlas jackpotSpecialSymbolAtlas3x3;
	/// <summary>
	/// The atlas the sprites had at Awake, restored for any symbol other than the jackpot.
	/// </summary>
	private UIAtlas originalAtlas;
	private float textRootOriginalZ;

	/// <summary>
	/// Starts as "bo" so the SetColors call in Start uses the bonus glow color before any symbol
	/// has changed.
	/// </summary>
	string symbolName = "bo";
	
	void Awake()
	{
		// With no ReelsManager the effect stays enabled, and Start later returns early.
		if (MonoSingleton<ReelsManager>.Instance && !MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.useSpecialSymbolFX)
		{
			enabled = false;
			NGUITools.SetActive(gameObject, false);
			return;
		}
		
		if (reelSymbol)
		{
			this.AddEventListener( "OnSymbolChanged", reelSymbol, OnSymbolChanged );
		}
		
		textGlowSpriteTweener = textGlowSprite.transform.GetOrAddComponent<TweenColor>();
		symbolGlowTweener = symbolSpriteGlow.transform.GetOrAddComponent<TweenColor>();
		originalAtlas = symbolSprite.atlas;
		textRootOriginalZ = textRoot.localPosition.z;
		DetectSymbolResolution();
	}
	
	void Start()
	{
		if (!MonoSingleton<ReelsManager>.Instance)
		{
			return;
		}
		
		// Multiplies the existing scale, so it applies once; colors are loaded without applying
		// and then set in a single SetColors call.
		transform.localScale *= MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.symbolScale;
		SetupCustomMachineColors(false);
		SetColors();
	}

	/// <summary>
	/// Each color keeps its current value unless the level supplies one for that key; applyNow
	/// pushes the result to the tweeners right away.
	/// </summary>
	public void SetupCustomMachineColors(bool applyNow)
	{
		defaultColors.boGlowColor = LevelManager.CurrentLevel.GetSpecialSymbolColor("bo", defaultColors.boGlowColor);
		defaultColors.wiGlowColor = LevelManager.CurrentLevel.GetSpecialSymbolColor("wi", defaultColors.wiGlowColor);
		defaultColors.scGlowColor = LevelManager.CurrentLevel.GetSpecialSymbolColor("sc", defaultColors.scGlowColor);
		defaultColors.jpGlowColor = LevelManager.CurrentLevel.GetSpecialSymbolColor("jp", defaultColors.jpGlowColor);
		
		if( applyNow )
		{
			SetColors();
		}
	}
	
	/// <summary>
	/// Skips unsubscribing once the ReelSymbol or its GameObject is gone.
	/// </summary>
	void	OnDestroy()
	{
		if(reelSymbol && reelSymbol.gameObject)
			this.RemoveEventListener( "OnSymbolChanged", reelSymbol, OnSymbolChanged);
	}
	
	void OnSymbolChanged(IEventObject aEvent)
	{
		symbolName = reelSymbol.sprite.spriteName;
		// The atlas is chosen first because the sprite lookups below search textSprite's atlas.
		ToggleJackpotAtlas(symbolName == "jp");
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.IsLineSymbol(symbolName) == true)
		{
			SetEffectActive(false);
			return;
		}

		bool bShowTextText = true;
		
		// On ThunderBuffalo machines, wild text shows only during free spins, while the symbol
		// glow still shows.
		if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.ThunderBuffalo
			&& MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.IsWild(symbolName) == true )
		{
			bShowTextText = (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinType == SlotMachine.SpinType.FREESPIN);
		}
		
		SetEffectActive( bShowTextText, true ); 
		
		bool bHasTextSprite = textSprite.atlas.GetSprite(symbolName + "-text") != null;
		bool bHasTextGlowSprite = textSprite.atlas.GetSprite(symbolName + "-text-glow") != null;
		bool bHasSymbolGlowSprite = textSprite.atlas.GetSprite(symbolName + "-symbol-glow") != null;
		
		NGUITools.SetActive(textSprite.gameObject, bHasTextSprite);
		NGUITools.SetActive(textGlowSprite.gameObject, bHasTextGlowSprite);
		NGUITools.SetActive(textShadowSprite.gameObject, bHasTextGlowSprite); //The shadow should match the glow
		NGUITools.SetActive(symbolSpriteGlow.gameObject, bHasSymbolGlowSprite);
		NGUITools.SetActive(symbolSprite.gameObject, bHasSymbolGlowSprite); //The symbol sprite should match the symbol glow

		// When none of the variants exist, those sprites are already hidden, so colors, layout and
		// animation are skipped.
		if (!bHasTextSprite && !bHasTextGlowSprite && !bHasSymbolGlowSprite)
		{
			return;
		}

		//Setup the static text if available
		if (bShowTextText) 
		{
			textSprite.spriteName = symbolName + "-text";
			textSprite.MakePixelPerfect();
			
			textGlowSprite.spriteName = symbolName + "-text-glow";
			textGlowSprite.MakePixelPerfect();
			
			textShadowSprite.spriteName = symbolName + "-text-glow";
			textShadowSprite.MakePixelPerfect();
		}
		
		//Set up the symbol glow if available
		symbolSprite.spriteName = symbolName;
		symbolSprite.MakePixelPerfect();
		
		symbolSpriteGlow.spriteName = symbolName + "-symbol-glow";
		symbolSpriteGlow.MakePixelPerfect();
		
		SetColors();

		// Runs after MakePixelPerfect has changed sprite sizes, so the centering uses the new
		// sizes.
		centerOnChildSpritePadding.Reposition();
		
		//play animation once
		//do not start the text animation when prewarming
		bool isPreHighlighting = MonoSingleton<ReelsManager>.Instance.isPreHighlighting;
		// Rewind before Play restarts the text animation from its first frame even if it is still
		// playing.
		if (bShowTextText && !isPreHighlighting)
		{
			textAnimation.Rewind();			
			textAnimation.Play();
		}
	}

	void ToggleJackpotAtlas(bool state)
	{
		textSprite.atlas = state ? jackpotSpecialSymbolAtlas : originalAtlas;
		textGlowSprite.atlas = state ? jackpotSpecialSymbolAtlas : originalAtlas;
		symbolSpriteGlow.atlas = state ? jackpotSpecialSymbolAtlas : originalAtlas;

		// Jackpot text moves 200 units toward negative z from its cached depth; any other symbol
		// goes back to the original z.
		textRoot.localPosition = new Vector3(textRoot.localPosition.x, textRoot.localPosition.y, state ? textRootOriginalZ + -200f : textRootOriginalZ);
	}
	
	void SetColors()
	{
		//Set glow colors
		Color glowColor = GetSymbolColor(symbolName);

		// Reset comes before setting from, so Play(true) starts each tweener over from the new
		// glow color.
		textGlowSpriteTweener.Reset();
		textGlowSpriteTweener.from = glowColor;
		textGlowSpriteTweener.Play(true);
		
		symbolGlowTweener.Reset();
		symbolGlowTweener.from = glowColor;
		symbolGlowTweener.Play(true);
	}
	
	private void DetectSymbolResolution()
	{
		UIAtlas.Sprite sprite = LevelAtlasLoader.Instance.symbolsReferenceAtlas.GetSprite("jp");
		// A 250 by 200 "jp" sprite in the symbols atlas marks a 3x3 layout and switches in the 3x3
		// jackpot atlas; this runs in Awake, before any symbol change.
		if (sprite != null && sprite.outer.width == 250 && sprite.outer.height == 200)
		{
			//3x3 atlas detected
			jackpotSpecialSymbolAtlas = jackpotSpecialSymbolAtlas3x3;
		}
	}

	private void SetEffectActive(bool state)
	{
		NGUITools.SetActive(textRoot.gameObject, state);
		NGUITools.SetActive(symbolSprite.gameObject, state);
		NGUITools.SetActive(symbolSpriteGlow.gameObject, state);
	}

	/// <summary>
	/// Unlike the one-argument overload, this toggles the text separately from the two symbol
	/// sprites.
	/// </summary>
	private void SetEffectActive(bool textState, bool spriteGlowState)
	{
		NGUITools.SetActive(textRoot.gameObject, textState);
		NGUITools.SetActive(symbolSprite.gameObject, spriteGlowState);
		NGUITools.SetActive(symbolSpriteGlow.gameObject, spriteGlowState);
	}

	/// <summary>
	/// Special and freespin symbols share the bonus color; any name not listed gets white.
	/// </summary>
	public Color GetSymbolColor(string symbolName)
	{
		var symbolColor = new Color();
		if (symbolName == SlotMachine.SYMBOL_JACKPOT)
		{
			symbolColor = defaultColors.jpGlowColor;
		}
		else if (symbolName == SlotMachine.SYMBOL_SPECIAL || symbolName == SlotMachine.SYMBOL_FREESPIN)
		{
			symbolColor = defaultColors.boGlowColor;
		}
		else if (symbolName == SlotMachine.SYMBOL_WILD)
		{
			symbolColor = defaultColors.wiGlowColor;
		}
		else if (symbolName == SlotMachine.SYMBOL_SCATTER)
		{
			symbolColor = defaultColors.scGlowColor;
		}
		else 
		{
			symbolColor = Color.white;
		}
		
		return symbolColor;
	}
}
