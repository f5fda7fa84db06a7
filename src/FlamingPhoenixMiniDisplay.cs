/*
 * Lights a row of phoenix orbs as the machine's winnings multiplier climbs during Flaming Phoenix
 * spins. Each spin start compares the new multiplier with the last one, lights one more orb per
 * increase and darkens all of them on any decrease.
 */
using UnityEngine;

public class FlamingPhoenixMiniDisplay : MonoBehaviour {
	[System.Serializable]
	public class PhoenixOrb
	{
		public ParticleSystem fireEffect;
		public ParticleSystem blastEffect;
		public UISprite orbSprite;
	}
	
	public PhoenixOrb[] phoenix;
	public Color disabledColor = Color.grey;
	public Color activeColor = Color.yellow;
	
	private int activeCount = -1;
	private decimal lastMult = 1;
	
	private void Awake ()
	{
		Initialize();
	}
	
	private void OnEnable()
	{
		SetUpDisplay(-1);
	}
	
	private void Initialize()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
	}

	private void OnSpinStarted ()
	{
		if (SlotsEngine.Instance.machine.type == SlotMachine.MachineType.FlamingPhoenix)
		{
			UpdatePhoenix(SlotsEngine.Instance.machine.creditWinningsMult);
		}
	}
	
	/// <summary>
	/// Example: multipliers 1, 2, 3 give activeCount 0 then 1, which lights orbs 0 and 1. A drop
	/// resets to -1 and lastMult 1, so the next rise is measured from 1.
	/// </summary>
	private void UpdatePhoenix(decimal multiplier)
	{
		if(lastMult == multiplier) { return; }
		
		if(multiplier > lastMult)
		{
			lastMult = multiplier;
			activeCount++;
		}
		else if(lastMult != multiplier)
		{
			activeCount = -1;
			lastMult = 1;
		}
		SetUpDisplay(activeCount);
	}
	
	private void SetUpDisplay(int count)
	{
		for (int i = 0; i < phoenix.Length; i++) 
		{
			if(count == -1)
			{
				PhoenixSetActive(i, false);
			}
			else
			{
				PhoenixSetActive(i, (i <= count));
			}
		}
	}
	
	/// <summary>
	/// A lerp factor of exactly 1 or 0 picks activeColor or disabledColor outright.
	/// </summary>
	private void PhoenixSetActive(int index, bool isActive)
	{
		PhoenixOrb currentP = phoenix[index];
		
		if(isActive)
		{
			currentP.fireEffect.Play(true);
			currentP.blastEffect.Play();
		}
		else
		{
			currentP.fireEffect.Stop(true);
		}
		
		currentP.orbSprite.color = Color.Lerp(disabledColor, activeColor, isActive ? 1 : 0);
	}
}
