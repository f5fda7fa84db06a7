/*
 * Plays expanding-row reel effects for the pits slot machine. Start caches each reel's
 * FullRowGrowEffect by reel index. The expand methods then scan the machine's badSymbolReels
 * array, whose index is used as a row and whose value is a column or -1, and switch on the effects
 * for matching rows. HideAll stops and clears every cached effect.
 */
using UnityEngine;

public class ExpandingRowHandler : MonoBehaviour
{
	private PitsSlotMachine m_pitsMachine;
	private FullRowGrowEffect[] rowGrowEffects = new FullRowGrowEffect[5];

	/// <summary>
	/// The cast is done lazily and retried while null, so a machine that is not a PitsSlotMachine
	/// yields null.
	/// </summary>
	private PitsSlotMachine pitsMachine 
	{	
		get
		{
			if (m_pitsMachine == null)
			{
				m_pitsMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as PitsSlotMachine;
			}
			return m_pitsMachine;
		}
	}
	private void Start()
	{
		SetupReelFX();
	}
	private void SetupReelFX()
	{
		// Resizes the array to one slot per reel, and a reel without the effect keeps a null slot.
		rowGrowEffects = new FullRowGrowEffect[MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels];
		for (int i = 0; i < rowGrowEffects.Length; ++i)
		{
			ReelFX.ReelFXTypeExpandingRow ef = MonoSingleton<ReelsManager>.Instance.reelFX.GetReelFX<ReelFX.ReelFXTypeExpandingRow>(i);
			if (ef)
			{
				rowGrowEffects[i] = ef.fullRowGrowEffect;
			}
			else
			{
				Debug.LogError("Unable to get ReelFX ReelFXTypeExpandingSymbol");
			}
		}
	}
	public void ExpandBadSymbol(int column)
	{
		for (int i = 0; i < pitsMachine.badSymbolReels.Length; ++i)
		{
			// For example, badSymbolReels {-1, 2, 2} with column 2 expands rows 1 and 2.
			if (pitsMachine.badSymbolReels[i] == column)
			{
				PlayBadEffect(column, i);
				MonoSingleton<ReelsManager>.Instance.reelFX.Play<ReelFX.ReelFXTypeExpandingRow>(column);
				MonoSingleton<WinBoxes>.Instance.HideAllOnRow(i, true);
			}
		}
	}
	public void ExpandDashSymbol()
	{
		for (int i = 0; i < pitsMachine.badSymbolReels.Length; ++i)
		{
			// A value of -1 marks a dash row, which is always drawn on reel 0's effect.
			if (pitsMachine.badSymbolReels[i] == -1)
			{
				PlayDashEffect(i);
				MonoSingleton<ReelsManager>.Instance.reelFX.Play<ReelFX.ReelFXTypeExpandingRow>(0);
			}
		}
	}
	private void PlayBadEffect(int column, int row)
	{
		rowGrowEffects[column].PrepBadEffects(column, row);
		rowGrowEffects[column].SetBadActive(row, true);
	}
	private void PlayDashEffect(int row)
	{
		rowGrowEffects[0].PrepDashEffects(row);
		rowGrowEffects[0].SetDashActive(row, true);
	}
	public void HideAll()
	{
		for (int i = 0; i < rowGrowEffects.Length; ++i)
		{
			MonoSingleton<ReelsManager>.Instance.reelFX.Stop<ReelFX.ReelFXTypeExpandingRow>(i);
			rowGrowEffects[i].SetAllActive(false);
		}
	}
}
