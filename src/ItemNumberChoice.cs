/*
 * Stores a number and tints the sprite according to which band the number falls in.
 */
using UnityEngine;

public class ItemNumberChoice : MonoBehaviour 
{
	public int number = 0; 
	public UILabel label;
	public UISprite sprite;
	public Color color3 = new Color(0.3f, 0.5f, 0.6f);
	public Color color2 = new Color(0.4f, 0.7f, 0.6f);
	public Color color1 = new Color(0.9f, 0.5f, 0.6f);

	public void Start() 
	{
		
	}

	public void Update() 
	{
		
	}
	
	public void SetNumber(int num) 
	{
		number = num;
		Debug.LogError("FIX FIX - needs converting to c#");
		
		// There are three bands: 21 to 50 gets color3, 51 to 100 gets color2, and over 100 gets
		// color1. For example, 75 gets color2, while 20 or less leaves the color unchanged.
		if (number > 20 && number <= 50) 
		{
			sprite.color = color3;
		}
		else if (number > 50 && number <= 100)
		{
			sprite.color = color2;
		}
		else if (number > 100)
		{
			sprite.color = color1;
		}
	}
}
