/*
 * GoWild shows the wildActivate object, and HideWild hides it along with this object; wildActivate
 * must be assigned.
 */
using UnityEngine;

public class FiveStarFilledSprite : MonoBehaviour 
{
	public Transform wildActivate = null;
	public Transform flyToPoint = null;
	
	void Start () 
	{
		
	}
	
	public void GoWild()
	{
		NGUITools.SetActive(wildActivate.gameObject, true);
	}


	public void HideWild()
	{
		NGUITools.SetActive(wildActivate.gameObject, false);
		NGUITools.SetActive(gameObject, false);
	}
}
