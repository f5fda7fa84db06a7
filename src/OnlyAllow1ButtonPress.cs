/*
 * Lets the sibling UIButton accept one click per activation: a click disables it, and each enable
 * turns it back on.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class OnlyAllow1ButtonPress : MonoBehaviour 
{
	UIButton button;
	/// <summary>
	/// The button is cached in Awake, which runs before OnEnable uses it.
	/// </summary>
	void Awake()
	{
		button = GetComponent<UIButton>();
	}

	void OnEnable()
	{
		button.isEnabled = true;
	}

	void OnClick()
	{
		button.isEnabled = false;
	}
}
