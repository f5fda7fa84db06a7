/*
 * Sets a ParticleSystem's start color to the glow color of the symbol its ReelSymbol shows, using
 * the colors held by the linked SpecialSymbolAnimation. Awake disables it when special symbol FX
 * are off.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class SpecialSymbolParticleColor : MonoBehaviour
{

	public ReelSymbol		reelSymbol			;
	private ParticleSystem particles;
	public SpecialSymbolAnimation specialSymbolAnimation;

	void Awake()
	{
		if (MonoSingleton<ReelsManager>.Instance && !MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.useSpecialSymbolFX)
		{
			enabled = false;
			return;
		}
		
		if (reelSymbol)
		{
			this.AddEventListener( "OnSymbolChanged", reelSymbol, OnSymbolChanged );
		}
		
		particles = GetComponent<ParticleSystem>();
	}
	
	void Start()
	{
		if (!MonoSingleton<ReelsManager>.Instance)
		{
			return;
		}
	}

	void	OnDestroy()
	{
		if(reelSymbol && reelSymbol.gameObject)
			this.RemoveEventListener( "OnSymbolChanged", reelSymbol, OnSymbolChanged);
	}
	
	void OnSymbolChanged(IEventObject aEvent)
	{
		string symbolName = reelSymbol.sprite.spriteName;
		
		Color symbolColor = specialSymbolAnimation.GetSymbolColor(symbolName);
		
		// Only particles emitted after this change take the new color; particles already alive
		// keep theirs.
		particles.startColor = symbolColor;
	}
}
