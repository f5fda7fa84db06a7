/*
 * Lights the squares of one payline: for each index i it activates the child named "square" + i +
 * line[i] and tints its UISprite, so {1,0} lights square01 and square10. Missing children, and
 * children without a UISprite, are skipped.
 */
using UnityEngine;

public class LineHelpBlock : MonoBehaviour
{
	public void Init(int[] line, Color color)
	{
		for(int i = 0; i < line.Length; i++)
		{
			string squareName = "square" + i.ToString() + line[i].ToString();
		
			Transform t = transform.FindChild(squareName);
			if(t != null)
			{
				UISprite sprite = t.GetComponent<UISprite>();
				if(sprite != null)
				{
					NGUITools.SetActive(t.gameObject, true);
					sprite.color = color;
				}
			}
		}
	}
}
