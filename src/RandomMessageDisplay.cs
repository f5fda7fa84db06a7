/*
 * Picks one random message from an inspector list each time the label is enabled. Messages marked
 * noCondition are always included. For the rest, the first set flag in the order club, tournament,
 * high roller, purchaser, non-purchaser decides the test. The chosen message's localized text gets
 * a number in {0}, formatted with its displayNumberFormat and 0 when the message has none.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomMessageDisplay : MonoBehaviour
{
	[System.Serializable]
	public class Conditions
	{
		public string featureName = "";
		public int levelUnlocked = 0;
	}
		
	[System.Serializable]
	public class Message
	{
		public string localizationKey = "";
		public bool noCondition = false;
		public bool clubUnlocked = false;
		/// <summary>
		/// Feature name and level passed to the unlock check when clubUnlocked is set.
		/// </summary>
		public Conditions clubUnlockedConditions;
		public bool tournamentUnlocked = false;
		public Conditions tournamentUnlockedConditions;
		public bool highRollerUnlocked = false;
		public Conditions highRollerUnlockedConditions;
		public bool isPurchaser = false;
		public bool isNotPurchaser = false;
		public string displayNumberFormat = "#,##0";
	}
	
	public Message[] listOfMessages;
	
	private List<Message> messagesPool = new List<Message>();
	
	// Use this for initialization
	void Start ()
	{
			
	}

	void OnEnable()
	{
		CreateMessagesPool();
		// An empty pool leaves the label text unchanged.
		if (messagesPool.Count == 0)
			return;
		// The integer Range excludes its upper bound, so every pooled index is reachable.
		int randomIndex = Random.Range(0, messagesPool.Count);
		
		decimal amount = 0;
		// The tournament value is the largest prize in the list, 0 if none is above 0.
		if (messagesPool[randomIndex].tournamentUnlocked)
		{
			List<BYOCTournament> tournamentlist = BYOCTournamentManager.Instance.getTournamentList();
			for (int i = 0; i < tournamentlist.Count; i++)
			{
				if (tournamentlist[i].prize > amount)
					amount = tournamentlist[i].prize;
			}
		}
		else if (messagesPool[randomIndex].isPurchaser)
		{
			// VIP points still needed for the current level, rounded to a whole number.
			amount = System.Math.Round((decimal)VipHandler.Instance.GetTotalPointsToEarnThisLevel(-1) - (decimal)VipHandler.Instance.GetPointsEarnedThisLevel(-1));
		}
		else if (messagesPool[randomIndex].highRollerUnlocked)
		{
			amount = JackPots.GetJackpotFromLevelName("HighRollerJackpot").BaseValue;
		}
		
		UILabel label = GetComponent<UILabel>();
		if (label != null)
		{
			// Every message gets the amount in {0}, even when the amount stays 0.
			label.text = string.Format(Localization.Localize(messagesPool[randomIndex].localizationKey, string.Empty), amount.ToString(messagesPool[randomIndex].displayNumberFormat));
		}
	}
	
	void CreateMessagesPool()
	{
		// The pool is rebuilt on each enable, so it reflects the current unlock and purchase
		// state.
		messagesPool.Clear();
		for (int i = 0; i < listOfMessages.Length; i++)
		{
			// if this is there, it's true and is always added without checking the conditions
			if (listOfMessages[i].noCondition)
			{
				messagesPool.Add(listOfMessages[i]);
			}
			else 
			{
				// Messages with none of the flags set stay invalid and are never shown.
				bool validMessage = false;
				
				if (listOfMessages[i].clubUnlocked == true)
				{
					if (FeatureLocker.IsFeatureUnlocked(listOfMessages[i].clubUnlockedConditions.featureName, listOfMessages[i].clubUnlockedConditions.levelUnlocked) == true)
					{
						validMessage = true;
					}
				}
				else if (listOfMessages[i].tournamentUnlocked == true)
				{
					if (BYOCTournamentManager.Instance != null && BYOCTournamentManager.Instance.getTournamentList().Count > 0)
					{
						validMessage = true;
					}
				}
				else if (listOfMessages[i].highRollerUnlocked == true)
				{
					// High-roller messages also need a current jackpot, since the shown value
					// comes from it.
					if (FeatureLocker.IsFeatureUnlocked(listOfMessages[i].highRollerUnlockedConditions.featureName, listOfMessages[i].highRollerUnlockedConditions.levelUnlocked) == true
						&& Game.jackpot != null)
					{
						validMessage = true;
					}
				}
				else if (listOfMessages[i].isPurchaser == true)
				{
					if (AdsWrapper.IsPurchaser() == true)
					{
						validMessage = true;
					}
				}
				else if (listOfMessages[i].isNotPurchaser == true)
				{
					if (AdsWrapper.IsPurchaser() == false)
					{
						validMessage = true;
					}
				}
				
				
				if (validMessage == true)
				{
					messagesPool.Add(listOfMessages[i]);
				}
			}
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
