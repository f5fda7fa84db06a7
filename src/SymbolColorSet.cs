/*
 * Maps a symbol name to its tile color by a linear search of colors, returning the first match or
 * white when none matches.
 */
using System;
using UnityEngine;

public class SymbolColorSet : MonoBehaviour
{

	public SymbolColorSetDef[] colors;
	
	public Color GetColor(string symbol)
	{
		foreach (SymbolColorSetDef _entry in colors)
		{
			if (_entry.symbolName == symbol)
				return _entry.tileColor;
		}
		return Color.white;
	}

	[Serializable]
	public class SymbolColorSetDef
	{
		public string symbolName = string.Empty;
		public Color tileColor = Color.white;
	}
}
