/*
 * Lets other components subscribe to ButtonClicked, and RaiseClicked fires it with empty arguments
 * when at least one handler is attached.
 */
using UnityEngine;
using System;

public class ButtonClickedEvent : MonoBehaviour
{
	public event EventHandler ButtonClicked;
	
	public void RaiseClicked()
	{
		EventHandler handler = ButtonClicked;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
	}
}
