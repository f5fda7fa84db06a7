/*
 * On each specific display update, tints the UIWidget on the same object with one colour from the
 * level definition of the display root's machine, chosen by the serialized colorToUse, and then
 * passes the update to the base class.
 */
using UnityEngine;

public class ColorMachineWidget : MachineDisplayUpdateSpecific
{
	[SerializeField]
	private ColorTheme colorToUse;

	private UIWidget widget;
	private UIWidget Widget
	{
		get
		{
			// The UIWidget is fetched on first use and reused after that.
			if(null == widget)
			{
				widget = GetComponent<UIWidget>();
			}
			return widget;
		}
	}

	#region MachineDisplayUpdateSpecific overrides
	public override void DoUpdateDisplay(MachineStatePayload machineInfo)
	{
		ApplyColor();

		base.DoUpdateDisplay(machineInfo);
	}
	#endregion

	#region private
	private void ApplyColor()
	{
		LevelDefinition levelDefinition = LevelManager.getLevelDefinition(displayRoot.MachineName);
		switch(colorToUse)
		{
			case ColorTheme.BackgroundColor:
				Widget.color = levelDefinition.background;
				break;
			case ColorTheme.ButtonColor:
				Widget.color = levelDefinition.buttons;
				break;
			case ColorTheme.MachineLevelColor:
				Widget.color = levelDefinition.machineLevelColor;
				break;
			case ColorTheme.ReelColor:
				Widget.color = levelDefinition.reelsBG;
				break;
			default:
				// Magenta marks a ColorTheme value that has no case here.
				Widget.color = Color.magenta;
				break;
		}
	}
	#endregion
}
