/*
 * Results panel whose continue button, wired up in Awake, runs the free-spin results, removes the
 * engine overlay and hides the panel.
 */
using UnityEngine;

public class AtlantisCityResults : MonoBehaviour
{
	public UILabel atlantasTotalBonusValue;

	public UILabel atlantasTotalBonusCount;

	public UIButton continueButton;

	private void Awake()
	{
		UIEventListener.Get(continueButton.gameObject).onClick += OnContinueClick;
	}

	private void OnContinueClick(GameObject sender)
	{
		FreeSpinUI.Instance.SpinResults();
		SlotsEngine.Instance.RemoveOverlay();
		NGUITools.SetActive(base.gameObject, false);
	}
}
