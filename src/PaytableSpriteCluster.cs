/*
 * Shows one symbol's paytable entry: it sets the symbol sprite on one ReelSymbol or on all child
 * ReelSymbols, then fills the count and prize labels from the machine's payout data. Init runs
 * from Start and, when reInitializeOnEnable is set, again on each later enable.
 */
using System;
using UnityEngine;

public class PaytableSpriteCluster : MonoBehaviour {

	public ReelSymbol reelSymbol;
	public UILabel count;
	public UILabel prize;
	
	public string symbolName = string.Empty;
	string spriteName = string.Empty;
	public bool findChildSymbolSprites;
	
	ReelSymbol[] reelSymbols;
	bool enablingForTheFirstTime = true;
	public bool reInitializeOnEnable;
	
	void Awake(){
		reelSymbols = gameObject.GetComponentsInChildren<ReelSymbol>();
	}

	void Start () {		
		Init(symbolName);
	}

	void OnEnable()
	{
		// Unity calls OnEnable before Start, so the first enable is skipped to leave the first
		// Init to Start.
		if(enablingForTheFirstTime)
		{
			enablingForTheFirstTime = false;
		}
		else if(reInitializeOnEnable)
		{
			Init(symbolName);
		}
	}
	
	void Init(string symbol){
		
		GetSpriteNameFromRank(symbol);
		SetUpSprites();
	}
	
	/// <summary>
	/// Works from the symbolName field: an empty name leaves spriteName unchanged, and "highest" in
	/// any case maps to the last entry in the machine's line symbols.
	/// </summary>
	void GetSpriteNameFromRank(string symbol){

		if(symbolName == string.Empty)
			return;

		if(symbolName.ToLower() == "highest"){
			spriteName = SlotsEngine.Instance.machine.lineSymbols[SlotsEngine.Instance.machine.lineSymbols.Count-1];
		}
		else
			spriteName = symbolName;

	}
	
	

	void SetUpSprites(){
		if (spriteName == string.Empty)
			return;


		if (findChildSymbolSprites)
		{
			for (int i = 0; i < reelSymbols.Length; ++i)
				reelSymbols[i].SetSprite( spriteName );	
		}
		else if (reelSymbol != null)
			reelSymbol.SetSprite( spriteName );	

		// Without payout data for the sprite the labels are left as they are.
		if( !SlotsEngine.Instance.machine.payoutData.ContainsKey( spriteName ))
		   return;
		
		int[] data = SlotsEngine.Instance.machine.payoutData[spriteName];
		
		string tempCount = string.Empty;
		string tempPrize = string.Empty;
		string newline =  string.Empty;

		// Entry i holds the prize for i plus 2 matching symbols, and only positive prizes are
		// listed, highest count first. Data {0, 5, 20, 100} gives counts 5, 4, 3 and prizes 100,
		// 20, 5, one per line.
		for(var i = data.Length-1; i >= 0; i--){
			if(data[i] > 0){
				tempCount= tempCount+newline+(i+2);
				tempPrize = tempPrize+newline+data[i].ToString();
				newline = "\n";
			}
		}
		
		if(count)
			count.text = tempCount;
		
		if(prize)
			prize.text = tempPrize;

		// Puts any newly set children on this object's layer.
		NGUITools.SetLayer(gameObject, gameObject.layer);
	}
}
