/*
 * Tints the required UIWidget grey while the payload reports the machine locked, and white once it
 * is unlocked. When applyUnlockedColorWhenUnlocked is cleared, an unlocked machine's widget is
 * left untouched so another display can set its color.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class DarkenOnLocked : MachineDisplay 
{

	private UIWidget widget;

	[SerializeField] private Color lockedColor = new Color(.4f, .4f, .4f);
	[SerializeField] private Color unlockedColor = new Color(1f, 1f, 1f);

	[Tooltip("Sometimes we would rather have some other color-setting MachineDisplay apply color when unlocked.")]
	[SerializeField] private bool applyUnlockedColorWhenUnlocked = true;

	/// <summary>
	/// Looks up the UIWidget on first use and reuses it after that; RequireComponent keeps one on
	/// this object.
	/// </summary>
	private UIWidget Widget 
	{
		get 
		{
			if (null == widget)
			{
				widget = GetComponent<UIWidget>();
			}
			return widget;
		}
	}

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (machineInfo.LockedState.IsLocked())
		{
			Widget.color = lockedColor;
		}
		else
		{
			// The payload can report unlocked while the root's stored MachineState still reads
			// locked; this branch handles that case.
			if (displayRoot.MachineState.LockedState.IsLocked() && applyUnlockedColorWhenUnlocked)
			{
				if (Application.isPlaying)
				{
					Widget.color = unlockedColor;
				}
				else
				{
					Widget.color = unlockedColor;
				}
			}
			else if (applyUnlockedColorWhenUnlocked)
			{
				Widget.color = unlockedColor;
			}
		}
	}

}
