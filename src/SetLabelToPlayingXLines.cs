/*
 * Fills the label with the localized playing-lines format string and the slot machine's line level
 * selection whenever enabled or refreshed.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class SetLabelToPlayingXLines : MonoBehaviour
{

	private UILabel label;
	
	void Awake ()
	{
		label = gameObject.GetComponent<UILabel>();
	
	}
	
	void OnEnable ()
	{
		Refresh();
	}
	
	public void Refresh()
	{
		if (label == null)
		{
			return;
		}
		label.text = string.Format( Localization.Localize( "playing_lines_upper", "" ), MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.lineLevelSelection);
		
	}
}
