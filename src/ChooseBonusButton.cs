/*
 * Holds one bonus choice's parts and resets them on each enable: result hidden, button shown,
 * falling piece back at fallFrom, result root at the origin. ResetPosition instead restores the
 * root position captured in Awake, which ChooseABonus uses on buttons not picked.
 */
using UnityEngine;

public class ChooseBonusButton : MonoBehaviour 
{
	public UIButton button;
	public UILabel resultLabel;
	public Transform resultRoot;
	private Vector3 resultRootOriginalPos;
	public Transform fallAnimationTween;
	public Transform fallFrom;
	public Transform fallTo;
	
	void Awake()
	{
		// Awake runs before OnEnable, so this captures the position before OnEnable zeroes it.
		resultRootOriginalPos = resultRoot.localPosition;
	}
	
	private void OnEnable()
	{
		NGUITools.SetActive(resultLabel.gameObject, false);
		NGUITools.SetActive(button.gameObject, true);
		fallAnimationTween.transform.position = fallFrom.position;
		fallAnimationTween.transform.rotation = fallFrom.rotation;
		resultLabel.alpha = 1.0f;
		resultRoot.localPosition = Vector3.zero;
	}
	
	public void ResetPosition()
	{
		resultRoot.localPosition = resultRootOriginalPos;
	}
	
	void Update()
	{
	}
	
}
