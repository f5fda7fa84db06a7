/*
 * Click handler with an empty body, so clicking the object does nothing.
 */
using UnityEngine;

public class DebugLevelUpCheat : MonoBehaviour
{
	void OnClick()
	{
	}
}
