/*
 * Forwards NGUI clicks on this object to FreeSpinUI's start-free-spins handler.
 */
using UnityEngine;

public class FreeSpinSpinEmButton : MonoBehaviour
{
	void OnClick()
	{
		MonoSingleton<FreeSpinUI>.Instance.OnStartFreeSpinPressed();
	}
}
