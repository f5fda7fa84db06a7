using UnityEngine;

public class WildReSpinPopup : MonoBehaviour
{
	/// <summary>
	/// Showing the popup only activates this root.
	/// </summary>
	public GameObject effectRoot;

	public void showEffect()
	{
		effectRoot.SetActive(true);
	}
}
