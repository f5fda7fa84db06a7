using System;
using UnityEngine;

/// <summary>
/// Events Zone menu using a grid layout.
/// </summary>
public class MenuGrid : MonoBehaviour, MenuInterface 
{
	public void NotifyMachineDownloaded(string machineName)
	{
		throw new NotImplementedException("MenuGrid.NotifyMachineDownloaded is deprecated.");
	}
}
