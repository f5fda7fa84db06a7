/*
 * Drives a single reel cell: sets and scales its sprite, shows a rank frame for the last three
 * line symbols, shows a value label with a scale pop, toggles particle effects and a glow, blinks,
 * and tweens the symbol falling in or out. originalPosition, captured by SetOriginalPosition, is
 * the rest point that every fall, bounce and reset measures from, so it must be set before any of
 * them runs. A background tile handed over by SetBackground is kept aligned with the symbol on
 * every tween frame. SetValue and ShowLabel share doTextScaleEffect, so the label pops only when
 * its text has changed since it was last shown.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.CompilerServices;

public class ReelSymbol : MonoBehaviour
{
	// Declarations for particle system to handle. In this case, each enum is a particle system
	public enum PARTICLE_EFFECTS
	{
		GLIMMERING_OUTLINE,
		GLOW_MIST,
		ARCANE_SPARKS_BURST,
		ARCANE_SPARKS_LINGER,
		FLASHING_RAYS
	};

	public UISprite sprite;
	public ReelSymbolFrame reelSymbolFramePrefab;
	/// <summary>
	/// Created in Awake only when a prefab is assigned and either the scene or the display config
	/// asks for rank frames; otherwise it stays null and SetSprite skips all rank handling.
	/// </summary>
	private ReelSymbolFrame reelSymbolFrame;
	private bool useSymbolRankFrames;
	private UISprite backgroundTile;
	public bool isHitboxActivated;
	public UISprite hitboxSprite;
	public BoxCollider hitboxCollider;

	// Slots specific effects - these are common amongst all/most reels though !! 
	[SerializeField]
	private ParticleSystem glimmeringOutLine;
	[SerializeField]
	private ParticleSystem glowMist;
	[SerializeField]
	private ParticleSystem arcaneSparksBurst;
	[SerializeField]
	private ParticleSystem arcaneSparksLinger;
	[SerializeField]
	private ParticleSystem flashingRays;
	[SerializeField]
	private UISprite glowTexture;

	// Slots related value labels
	[SerializeField]
	private UILabel label;
	[SerializeField]
	private TweenScale labelScaleTween;
	/// <summary>
	/// Set by SetValue only when the text really changes and cleared by the next ShowLabel, so the
	/// scale pop plays once per new value.
	/// </summary>
	private bool doTextScaleEffect;

	private Vector3 targetPosition;
	/// <summary>
	/// Stays at the default zero until SetOriginalPosition is called, and FallFrom, FallAway,
	/// Bounce and ResetPosition all work relative to it.
	/// </summary>
	private Vector3 originalPosition;

	public void Awake()
	{
		// if you're playing slots or are using rank frames and the ranking 
		// frame is set to something for the game, add a child game object with the frame
		if (reelSymbolFramePrefab)
		{
			if (Game.currentScene == Game.GameScenes.game
				|| MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.useSymbolRankFrames)
			{
				var frame = NGUITools.AddChild(gameObject, reelSymbolFramePrefab.gameObject);
				reelSymbolFrame = frame.GetComponent<ReelSymbolFrame>();
				// Created inactive; SetSprite turns it on only for symbols ranked 1 to 3.
				NGUITools.SetActive(frame, false);
			}
		}

		// When the flag is set in the Inspector, the hitbox shows from the start; activateHitbox
		// changes it later.
		if(isHitboxActivated)
        {
			NGUITools.SetActive(hitboxSprite.gameObject, true);
			NGUITools.SetActive(hitboxCollider.gameObject, true);
		}
	}

	/// <summary>
	/// Set the current sprite of this reel symbol. This also considers all null (empty symbol) values.
	/// If empty symbol value is used, at runtime, the sprite slot should be tagged with a 
	/// transparent empty symbol. This is useful for animated symbols
	/// </summary>
	/// <param name="spriteName">Sprite name.</param>
	public void SetSprite(string spriteName)
	{
		// Reuses the sprite's current depth, so only the image changes.
		SetSprite(spriteName, sprite.depth);
	}

	/// <summary>
	/// Sets the sprite and its depth. This is mainly useful for the BG PI games because it requires
	/// a variable depth to function properly
	/// </summary>
	public void SetSprite(string spriteName, int depth)
	{
		sprite.spriteName = spriteName;
		sprite.depth = depth;
		// The game-scene scale below is applied after MakePixelPerfect, so it multiplies the size
		// that call sets for the new sprite.
		sprite.MakePixelPerfect();

		if (Game.currentScene == Game.GameScenes.game)
		{
			sprite.transform.localScale *= MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.symbolScale;
		}

		if (reelSymbolFrame != null)
		{
			// The last three entries of the machine's line symbols get ranks 1 to 3; every other
			// symbol gets 99, which hides the frame.
			var symbolRank = this.GetSymbolRank(spriteName);
			if (symbolRank <= 3)
			{
				NGUITools.SetActive(reelSymbolFrame.gameObject, true);
				reelSymbolFrame.SetFrame(symbolRank);
			}
			else
			{
				NGUITools.SetActive(reelSymbolFrame.gameObject, false);
			}
		}

		if (label)
		{
			// should have something here if symbols have been initialized, which means a call to ShowLabel() has already been made
			NGUITools.SetActive(label.gameObject, !string.IsNullOrEmpty(label.text));
		}

		// Raised only after the sprite, frame and label are updated, so listeners see the finished
		// state.
		this.DispatchEvent("OnSymbolChanged");
	}

	/// <summary>
	/// Sets the background sprite(s) for this symbol
	/// </summary>
	/// <param name="background">Background.</param>
	public void SetBackground(UISprite background)
	{
		this.backgroundTile = background;
	}

	/// <summary>
	/// Sets the sprite widget's alpha
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	public void SetAlpha(float alpha)
	{
		this.sprite.alpha = alpha;
	}

	/// <summary>
	/// Compares against the last three entries of lineSymbols: with [a, b, c, d, e], "e" gives 1,
	/// "d" gives 2, "c" gives 3 and "a" gives 99. The list needs at least three entries or the
	/// index lookup throws.
	/// </summary>
	private int GetSymbolRank(string symbol)
	{
		if (symbol == MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.lineSymbols[MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.lineSymbols.Count - 1]) return 1;
		if (symbol == MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.lineSymbols[MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.lineSymbols.Count - 2]) return 2;
		if (symbol == MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.lineSymbols[MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.lineSymbols.Count - 3]) return 3;
		else return 99;
	}

	/// <summary>
	/// these are the functions used to change labels for slot games
	/// </summary>
	public void SetValue(decimal value)
	{
		// The amount is formatted before the comparison, so a new amount that formats to the same
		// text triggers no scale pop.
		string s = MetricSystem.ConvertCurrencyToMetric(value, 2, 0, 2, 3);
		if (s != label.text)
		{
			doTextScaleEffect = true;
		}
		label.text = s;
	}

	public void SetValue(string text)
	{
		if (text != label.text)
		{
			doTextScaleEffect = true;
		}
		label.text = text;
	}

	public void HideLabel()
	{
		NGUITools.SetActive(label.gameObject, false);
	}

	public void ShowLabel()
	{
		NGUITools.SetActive(label.gameObject, true);
		if (doTextScaleEffect)
		{
			doTextScaleEffect = false;
			labelScaleTween.Reset(); 
			labelScaleTween.Play(true);
		}
	}

	public void ShowLabel(float delay)
	{
		// CancelInvoke drops every pending Invoke on this component, so only the latest delayed
		// show survives; a delay of zero or less shows the label at once.
		CancelInvoke();
		if (delay > 0)
		{
			Invoke("ShowLabel", delay);
		}
		else
		{
			ShowLabel();
		}
	}

	// Sets up particle system to play the selected particle system
	private ParticleSystem GetParticleSystemFromType(PARTICLE_EFFECTS effectType)
    {
		// Stays null for an unknown enum value or an effect field left unassigned in the
		// Inspector. ToggleParticleSystem checks for null and skips it.
		ParticleSystem effect = null;

		switch (effectType) {

			case PARTICLE_EFFECTS.GLIMMERING_OUTLINE:
				effect = this.glimmeringOutLine;
				break;
			
			case PARTICLE_EFFECTS.GLOW_MIST:
				effect = this.glowMist;
				break;

			case PARTICLE_EFFECTS.ARCANE_SPARKS_BURST:
				effect = this.arcaneSparksBurst;
				break;

			case PARTICLE_EFFECTS.ARCANE_SPARKS_LINGER:
				effect = this.arcaneSparksLinger;
				break;

			case PARTICLE_EFFECTS.FLASHING_RAYS:
				effect = this.flashingRays;
				break;

			default:
				break;
		}

		return effect;
	}

	/// <summary>
	/// Base function for particle effect calls
	/// This effect is the parameter that controls what the particle system does
	/// </summary>
	/// <param name="effectType">Effect type.</param>
	/// <param name="isPlaying">Determines whether this particle system is going to start or end playing.</param>
	/// <param name="isLooping">If set to <c>true</c> is looping.</param>
	/// <param name="includeChildren">If set to <c>true</c> enable and disable effects go through the particle system's children as well.</param>
	private void ToggleParticleSystem(PARTICLE_EFFECTS effectType, bool isPlaying, bool isLooping = false, bool includeChildren = false)
	{
		// guarding clause
		ParticleSystem effect = this.GetParticleSystemFromType(effectType);
		// Effects missing from this prefab are skipped silently, so games that lack a given
		// particle system can still call PlayEffect and StopEffect.
		if (effect == null)
		{
			return;
		}

		// Determine whether this particle system is going to play or not. In this class, if isPlaying is false, then we assume that 
		// we're supposed to just stop the particle system
		if (!isPlaying)
		{
			// Stopping ignores isLooping; the loop flag is written only when playing.
			effect.Stop(includeChildren);
			return;
		}

		// Loop is set before Play so the run that is just starting uses the requested mode.
		effect.loop = isLooping;
		effect.Play(includeChildren);
	}

	/// <summary>
	/// Plays the particle system script - make sure that reel assets are prepared with this
	/// </summary>
	/// <param name="effectType">Effect type.</param>
	/// <param name="isLooping">If set to <c>true</c> is looping.</param>
	/// <param name="includeChildren">If set to <c>true</c> include children.</param>
	public void PlayEffect(PARTICLE_EFFECTS effectType, bool isLooping, bool includeChildren = false)
	{
		// no member variables being set here, so we can just go through one "toggle" function for all special effects
		this.ToggleParticleSystem(effectType, true, isLooping, includeChildren);
	}

	/// <summary>
	/// Stops the particle system script
	/// </summary>
	/// <param name="effectType">Effect type.</param>
	/// <param name="includeChildren">If set to <c>true</c> include children.</param>
	public void StopEffect(PARTICLE_EFFECTS effectType, bool includeChildren = false)
	{
		// there are no member variables to set here, so we can just go through one "toggle" function for all special effects
		bool includeChildrenParticleSystems = includeChildren;
		this.ToggleParticleSystem(effectType, false, false, includeChildrenParticleSystems);  // we pass in false so no need to specify looping or not
	}

	/// <summary>
	/// For some games, the only effect that needs to be played is the UV texture because the other effects are not us.e
	/// Use this to disable all the particle effects that are used in Reel Symbols
	/// </summary>
	public void StopAllEffectTypes()
	{
		// Stops all five effects together with their children; unassigned ones are skipped.
		this.ToggleParticleSystem(PARTICLE_EFFECTS.ARCANE_SPARKS_BURST, false, false, true);
		this.ToggleParticleSystem(PARTICLE_EFFECTS.ARCANE_SPARKS_LINGER, false, false, true);
		this.ToggleParticleSystem(PARTICLE_EFFECTS.FLASHING_RAYS, false, false, true);
		this.ToggleParticleSystem(PARTICLE_EFFECTS.GLIMMERING_OUTLINE, false, false, true);
		this.ToggleParticleSystem(PARTICLE_EFFECTS.GLOW_MIST, false, false, true);
	}

	/// <summary>
	/// Changes the color of the effect
	/// </summary>
	/// <param name="effectType">Effect type.</param>
	/// <param name="startColor">Start color.</param>
	public void ModifyEffectColor(PARTICLE_EFFECTS effectType, Color startColor, bool preserveAlpha = false)
	{
		ParticleSystem p = this.GetParticleSystemFromType(effectType);
		// With preserveAlpha the new RGB keeps the current start alpha, so passing opaque red over
		// an alpha of 0.5 gives half-transparent red.
		p.startColor = preserveAlpha == false ? startColor : new Color(startColor.r, startColor.g, startColor.b, p.startColor.a);
	}

	/// <summary>
	/// Show the effect texture 
	/// Current use - bonus game reel symbols
	/// </summary>
	public void ShowGlowTexture(Color glowColor)
	{
		this.glowTexture.color = glowColor;
		NGUITools.SetActive(this.glowTexture.gameObject, true);
	}

	/// <summary>
	/// Hide the effect texture 
	/// Current use - bonus game reel symbols
	/// </summary>
	public void HideGlowTexture()
	{
		NGUITools.SetActive(this.glowTexture.gameObject, false);
	}

	/// <summary>
	/// Sets the properties of reel symbols
	/// </summary>
	public void SetActiveSprite(bool isActive)
    {
		this.sprite.enabled = isActive;
    }

	/// <summary>
	/// Flashes the symbol once
	/// </summary>
	public void BlinkSymbol()
    {
		// Runs two iterations of 0.4 s hidden and 0.4 s visible: the sprite hides twice, the
		// flashing sound plays twice, and the whole blink lasts 1.6 s.
		StartCoroutine(BlinkSymbolIterate(2, 0.4f));
	}

	/// <summary>
	/// Stops all symbol blinking
	/// </summary>
	public void StopBlinkingSymbols()
    {
		// Stops every coroutine on this component, not only blinks, then forces the sprite visible
		// in case a blink was stopped while the sprite was hidden.
		StopAllCoroutines();
		SetActiveSprite(true);
	}

	/// <summary>
	/// Blink a symbol in an iterative way, up to the amount of iterations calls
	/// </summary>
	/// <param name="iterations">Iterations.</param>
	/// <param name="delay">Delay.</param>
	IEnumerator BlinkSymbolIterate(int iterations, float delay)
    {
		if (iterations <= 0)
        {
			yield break;
        }

		SetActiveSprite(false);

		yield return new WaitForSeconds(delay);

		MonoSingleton<ReelsManager>.Instance.PlaySymbolFlashingSound();

		SetActiveSprite(true);

		yield return new WaitForSeconds(delay);

		// Each iteration waits for the nested one, so the outer coroutine ends only after all
		// iterations finish; a count of zero or less ends at once.
		yield return StartCoroutine(BlinkSymbolIterate(iterations - 1, delay));
    }

	public void FallFrom(int row, float delay)
	{
		// Restores the target to the rest position, which FallAway may have moved.
		targetPosition = originalPosition;

		// The fall starts row spacings plus a quarter spacing above rest: with spacing 100 and row
		// 2, y starts at original + 225 and tweens down to original.
		float offset = MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.symbolSpacing * 0.25f;
		transform.localPosition = new Vector3(
			originalPosition.x,
			originalPosition.y + (row * MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.symbolSpacing) + offset,
			originalPosition.z
			);
		this.ConstrainBackground();

		GoTweenConfig config = new GoTweenConfig()
			.localPosition(targetPosition, false)
			.setEaseType(MonoSingleton<ReelsManager>.Instance.AnimConfig.tumbleInTweenType)
			.onUpdate(
				delegate(AbstractGoTween moveUpdate) {
					// Keeps the background tile under the symbol on every frame of the tween.
					this.ConstrainBackground();
				}
			)
			.setDelay(delay)
			.onComplete(
				delegate(AbstractGoTween moveDownSymbolComplete) {
					// On landing, Bounce also snaps the symbol exactly to its rest position.
					this.Bounce();
				}
			)
			;

		Go.to(transform, MonoSingleton<ReelsManager>.Instance.AnimConfig.tumbleInTime, config);
	}

	public void FallAway(float delay)
	{
		float offset = MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.symbolSpacing * 0.25f;
		// The fall ends three spacings plus a quarter below rest, e.g. original − 325 with spacing
		// 100, and it does not bounce; ResetPosition or FallFrom brings the symbol back.
		this.targetPosition = new Vector3(
			originalPosition.x,
			originalPosition.y - (3f * MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.symbolSpacing) - offset,
			originalPosition.z
			);
		ConstrainBackground();

		GoTweenConfig config = new GoTweenConfig()
			.localPosition(targetPosition, false)
			.setEaseType(MonoSingleton<ReelsManager>.Instance.AnimConfig.tumbleOutTweenType)
			.onUpdate(
				delegate(AbstractGoTween moveUpdate) {
					this.ConstrainBackground();
				}
			)
			.setDelay(delay);

		Go.to(transform, MonoSingleton<ReelsManager>.Instance.AnimConfig.tumbleOutTime, config);
	}
	#region reset position
	
	public void ResetPosition()
	{
		transform.localPosition = originalPosition;
		ConstrainBackground();
	}

	public void SetOriginalPosition()
	{
		// Call this once the symbol sits in its resting slot and before any fall or reset, since
		// all of them measure from this value.
		originalPosition = transform.localPosition;
	}
	
	#endregion reset position

	private void ConstrainBackground()
	{
		// Copies the symbol's world x and y to the tile and keeps the tile's own z; does nothing
		// until SetBackground supplies a tile.
		if (backgroundTile != null)
			backgroundTile.transform.position = new Vector3(
				transform.position.x, 
				transform.position.y, 
				backgroundTile.transform.position.z
				);
	}

	private void Bounce()
	{
		// Killing the tweens on this transform first ends the fall tween, so it cannot fight the
		// snap and the bounce.
		Go.killAllTweensWithTarget(transform);

		ResetPosition();

		// Punch-eased tween toward a point 20 units above the rest y, with x and z of 0, over 0.32
		// s, followed by the tumble stop sound.
		float bounceHeight = transform.localPosition.y + 20;
		GoTweenConfig moveDown = new GoTweenConfig()
			.localPosition(new Vector3(0, bounceHeight, 0), false)
			.setEaseType(GoEaseType.Punch);

		Go.to(transform, 0.32f, moveDown);

		MonoSingleton<SlotsSounds>.Instance.reels.tumbleStop.PlayNext("UI", -1);
	}

	public void activateHitbox(bool isActivate)
    {
		isHitboxActivated = isActivate;

		NGUITools.SetActive(hitboxSprite.gameObject, isActivate);
		NGUITools.SetActive(hitboxCollider.gameObject, isActivate);
		// The collider's size follows the symbol sprite's current scale, so call this after
		// SetSprite has sized the sprite.
		hitboxCollider.size = sprite.transform.localScale;
	}

	public void setHitboxSprite(string sprName)
    {
		hitboxSprite.spriteName = sprName;
		hitboxSprite.transform.localScale = sprite.transform.localScale;
		// One depth above the symbol, so the hitbox image draws over it.
		hitboxSprite.depth = sprite.depth + 1;
	}

	public void setupHitBoxButtonMessage(GameObject tgt, string functionName)
    {
		// Expects a UIButtonMessage on the collider's object; the named method is then sent to the
		// given target.
		UIButtonMessage buttonMessage = hitboxCollider.gameObject.GetComponent<UIButtonMessage>();
		buttonMessage.target = tgt;
		buttonMessage.functionName = functionName;
	}
}
