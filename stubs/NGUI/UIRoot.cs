// Stand-in for NGUI's UIRoot: keeps its manual height; scales nothing.
using System;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public event Action OnScaleChange;
}
