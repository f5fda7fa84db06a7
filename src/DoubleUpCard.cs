/*
 * Drives one card of the double-up game through a flip sequence and sets its suit sprites.
 * PlayFlipAnimation waits half a second and then enables the lag follower. After one more frame it
 * asks DoubleUpManager to remove its first card and plays the flip animation. When the clip ends
 * it marks the manager ready for input and swaps the perspective card for the tilted one.
 */
using System.Collections;
using UnityEngine;

public class DoubleUpCard : MonoBehaviour {

	[HideInInspector]
	public int cardSuit;
	
	public GameObject perspectiveCard;
	public GameObject tiltedCard;
	
	public Animation anim; 
	public LagPosition lagPos;
	
	public UISprite cardFront;
	public UISprite[] suits;
	public UISprite cardBG;
	
	[HideInInspector]
	public DoubleUpManager doubleUpManager;

	public void PlayFlipAnimation()
	{
		// CancelInvoke with no argument drops every pending Invoke on this behaviour, including a
		// ToggleCardTypes from an earlier flip, so repeated calls restart the timing.
		CancelInvoke();
		Invoke("yieldPlayFlipAnimation",0.5f);
	}
	
	void yieldPlayFlipAnimation()
	{

		lagPos.enabled = true;
		StopCoroutine("WaitTillEndOfFrame");
		
		// Unity cannot start a coroutine on an inactive object, so the flip only proceeds while
		// the card is active.
		if(gameObject.activeInHierarchy)  StartCoroutine("WaitTillEndOfFrame");
	}
	
	
	IEnumerator WaitTillEndOfFrame()
	{
		// Waits one frame before removing the previous card and playing the animation.
		yield return null;
		
		doubleUpManager.removeCardFirst();
		
		anim.Play();
		// ToggleCardTypes runs only once the clip's full length has elapsed.
		Invoke("ToggleCardTypes",anim.clip.length);
	}
	
	public void ToggleCardTypes()
	{
		doubleUpManager.isReadyForInput = true;
		
		NGUITools.SetActive(perspectiveCard, false);
		NGUITools.SetActive(tiltedCard, true);
	}
	
	public void changeCardSuit(int suit, bool convert = true)
	{
		// With convert, the suit index becomes a single bit flag, e.g. suit 2 gives 1 << 2 = 4,
		// matched against the Game.DubZilch constants below; without it the value is used as is.
		if(convert)
			cardSuit = 1 << suit; 
		else
			cardSuit = suit;

		for(int i = 0; i < suits.Length ; i++)
		{	
			if(cardSuit == Game.DubZilch.SPADE)
			{
				suits[i].spriteName = "doubleUp_card_spade";
			}
			else if(cardSuit == Game.DubZilch.HEART)
			{
				suits[i].spriteName = "doubleUp_card_heart";
			}
			else if(cardSuit == Game.DubZilch.CLUB)
			{
				suits[i].spriteName = "doubleUp_card_club";
			}
            else if(cardSuit == Game.DubZilch.DIAMOND)
			{
				suits[i].spriteName = "doubleUp_card_diamond";
			}
		}
		


		// A value matching no constant leaves every sprite unchanged.
		if(cardSuit == Game.DubZilch.SPADE)
		{
			cardFront.spriteName = "cardSpade_persp";
					
		}
		else if(cardSuit == Game.DubZilch.HEART)
		{
			cardFront.spriteName = "cardHeart_persp";
		}
		else if(cardSuit == Game.DubZilch.CLUB)
		{
			cardFront.spriteName = "cardClub_persp";		
		}
		else if(cardSuit == Game.DubZilch.DIAMOND)
		{
			cardFront.spriteName = "cardDiamond_persp";
		}
		
	}

}
