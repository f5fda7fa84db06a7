/*
 * Component with empty Start and Update, so it does nothing at run time.
 */
using UnityEngine;

public class DebugGamePanel : MonoBehaviour
{
	void Start()
	{
	}

	void Update ()
	{
	}
}
