/*
 * Runs a double-up gamble screen. On enable it takes the last award back out of the player's
 * credits, caches it and lays out five random cards. Each choose method, gated by isReadyForInput,
 * the bet count and a positive amount, asks Game.DubZilch to draw against a color or suit and adds
 * the drawn card. When the public removeCardFirst is called, it drops the oldest card and then,
 * through rearrangeAndCheck, lays the row out again and settles win, loss or bet limit. Losses can
 * lead to a second-chance or retry flow, where purchase callbacks and the "ClosedLimitedTimeOffer"
 * event either restart the round via Reset or close the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoubleUpManager : MonoBehaviour {
	/// <summary>
	/// Backgrounds start at depth 2 and suits at 3, so each card's suits draw one step above its
	/// own background.
	/// </summary>
	private const int MIN_DEPTH_BG = 2;
	private const int MIN_DEPTH_SUIT = 3;
	private const float DEPTH_DECREMENT = 0.1f;

	/// <summary>
	/// Caps draws per round; once betTimes reaches 5 and the amount is still positive,
	/// rearrangeAndCheck pays out and closes.
	/// </summary>
	private const int BET_MAX_TIMES = 5;
	private const float DELAY_CARD = 0f;
	/// <summary>
	/// Total horizontal span of the card row, shared out evenly between cards.
	/// </summary>
	public float MAX_LENGTH = 200;
	public float cardsScale = 1.0f;

	public Transform spawnPoint;
	public GameObject cardParent;
	public GameObject cardPrefab;
	public UILabel winningLabel, twoTimesWinningLabel, fourTimesWinningLabel;
	public GameObject showLost, showWin, winGlow, showRetry;
	public AudioClip cardDrawnSound;

	[SerializeField]
	private GameObject secondChanceButton;

	[SerializeField]
	private UILabel takeLabel;

	private int numOfCards;
	private List<DoubleUpCard> cards;
	private int betTimes;
	private CountUpLabel countUp;
	private UISprite winGlowSprite;
	private TweenAlpha winGlowTween;
	/// <summary>
	/// Award captured on enable; Reset writes it back so a retry replays from the original stake.
	/// </summary>
	private decimal cachedAmount;
	/// <summary>
	/// Cleared only in OnEnable, not in Reset, so the retry branch can run once per enable.
	/// </summary>
	private bool retryShown = false;
	private bool shownSaleWindowThisRound = false;
	private bool updatingCycle = false;

	public bool isReadyForInput { get; set; }

	private void Awake()
	{
		// Purchase listeners live for the whole object lifetime, while the offer-closed event is
		// tied to enable and disable.
		App.Purchases.addPurchaseListener(OnPurchaseComplete, OnPurchaseFailed);
	}

	private void OnDestroy()
	{
		App.Purchases.RemovePurchaseListeners(OnPurchaseComplete, OnPurchaseFailed);
	}

	private void OnEnable()
	{
		EventExtension.AddGlobalEventListener(this, "ClosedLimitedTimeOffer", OnPurchaseFailed, 1);

		FullScreenManager.Instance.ToggleFullScreen(false);
		countUp = winningLabel.GetComponent<CountUpLabel>();
		
		if (ButtonAutoSpin.Instance) {
			ButtonAutoSpin.Instance.CancelAutoSpin();			
		}
		MonoSingleton<GameControlUI>.Instance.ToggleDoubleUpButton(false);

		// The award is held out of credits while it is gambled; takeWinnings or the max-bet branch
		// adds it back.
		PlayerScore.Instance.RemoveCredits(Game.DubZilch.last_awarded_amount);

		cachedAmount = Game.DubZilch.last_awarded_amount;

		winGlowSprite = winGlow.GetComponent<UISprite>();
		winGlowTween = winGlow.GetComponent<TweenAlpha>();
		
		retryShown = false;
		shownSaleWindowThisRound = false;
		updatingCycle = false;

		// Reset relies on countUp and cachedAmount being assigned above.
		Reset();

	}

	private void Reset()
	{
		isReadyForInput = true;
		betTimes = 0;
		
		if (cards == null)
			cards = new List<DoubleUpCard>();

		Game.DubZilch.last_awarded_amount = cachedAmount;
		countUp.mStartValue = cachedAmount;

		//idle glow stuff
		winGlow.SetActive(false);

		setWinnings();

		clearCards();
		randomCardsOut(5);

		showLost.SetActive(false);
		showWin.SetActive(false);
		showRetry.SetActive(false);

		NGUITools.SetActive(secondChanceButton, false);
		takeLabel.text = Localization.Localize("DOUBLEUP_TAKE");
	}
	
	private void OnDisable()
	{
		FullScreenManager.Instance.ToggleFullScreen(false);
		EventExtension.RemoveGlobalEventListener(this, "ClosedLimitedTimeOffer", OnPurchaseFailed );
		StopAllCoroutines();
	}
	
	private void Update()
	{
		// Editor-only debug keys: j deals a fresh random row, k adds the last drawn card without
		// flipping or sound.
		if(Input.GetKeyDown("j") && Application.isEditor)
		{
			clearCards();
			randomCardsOut(5);
		}

		if(Input.GetKeyDown("k") && Application.isEditor)
		{
			addCard(Game.DubZilch.cardDrawn, false);
		}
	}
	
	private void clearCards()
	{
		cards.Clear();
		numOfCards=0;
		foreach (Transform t in cardParent.transform)
			Destroy(t.gameObject);

	}

	private void randomCardsOut(int num)
	{
		for (int i=0; i<num; i++)
		{
			int cardType = RandomSet.singleInRange(0, 3);
			DoubleUpCard newCard = addCard(cardType, true, false);
			newCard.ToggleCardTypes();
		}
		
		rearrangeCardsDepthPosition();
	}

	private DoubleUpCard addCard(int suit, bool convert = true, bool playSound = true)
	{
		// Cards spawn at spawnPoint; rearrangeCardsDepthPosition later sets their local position
		// in the row.
		DoubleUpCard sc = NGUITools.AddChild(cardParent, cardPrefab).GetComponent<DoubleUpCard>();
		sc.changeCardSuit(suit, convert);
		sc.doubleUpManager = this;
		sc.transform.position = spawnPoint.transform.position;
		cards.Add(sc);
		
		numOfCards++;

		if(playSound)
			SoundManager.PlaySFX(cardDrawnSound);
		
		return sc;
	}

	private void rearrangeCardsDepthPosition()
	{
		// Example: 5 cards with MAX_LENGTH 200 gives space 50 and a start x of -100, placing cards
		// at -100, -50, 0, 50, 100.
		float space = MAX_LENGTH / (numOfCards-1);
		Vector3 sceneLoc = new Vector3 (0, 0, 0);
		sceneLoc.x -= (numOfCards-1) * space / 2;
		
		int depthAdder = 0;
		
		//reset and cache
		for(int i = 0; i < numOfCards; i++) {
			for (int j=0; j<cards[i].suits.Length; j++) {
				cards[i].suits[j].depth = MIN_DEPTH_SUIT;	
			}

			cards[i].cardBG.depth = MIN_DEPTH_BG;
		}
		
		for (int i=0; i<numOfCards; i++)
		{
			sceneLoc.y = 0;
			cards[i].gameObject.transform.localPosition = sceneLoc;
			sceneLoc.x += space;
			// Each later card moves 0.1 closer in z as well as stacking higher in depth.
			sceneLoc.z -= DEPTH_DECREMENT;
			cards[i].gameObject.transform.localScale = new Vector3 (cardsScale, cardsScale, 1);
			
			//set the depth in relation to the size of the card so that it goes on top of it.
			//SET FROM BOTTOM UP
			
			for (int j=0; j<cards[i].suits.Length; j++)
			{
				var s = cards[i].suits[j];
				s.depth += depthAdder;
			}

			var bg = cards[i].cardBG;
			bg.depth += depthAdder;

			// Card i ends with background 2+2i and suits 3+2i, so card i's suits stay below card
			// i+1's background at 4+2i.
			depthAdder += 2;
		}
	}
	
	private void takeWinnings()
	{
		PlayerScore.Instance.AddCredits(Game.DubZilch.last_awarded_amount, 0.2f);

		// Deactivating triggers OnDisable, which stops coroutines and removes the event listener.
		gameObject.SetActive(false);
		
		MonoSingleton<LastWinLabel>.Instance.UpdateLastWin(Game.DubZilch.last_awarded_amount);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	private void chooseBlack()
	{
		// isReadyForInput is set true again only by Reset or by outside code through the public
		// setter, so this blocks repeated picks while a draw is pending.
		if( isReadyForInput && betTimes < BET_MAX_TIMES && Game.DubZilch.last_awarded_amount > 0) {
			isReadyForInput = false;
			
			Game.DubZilch.draw(Game.DubZilch.BLACK);
			betTimes++;
			Invoke("getNewCardAndCheck", DELAY_CARD);
		}
	}

	private void chooseRed()
	{
		if( isReadyForInput && betTimes < BET_MAX_TIMES && Game.DubZilch.last_awarded_amount > 0) {
			isReadyForInput = false;
			
			Game.DubZilch.draw(Game.DubZilch.RED);
			betTimes++;
			Invoke("getNewCardAndCheck", DELAY_CARD);
		}
	}

	private void chooseSpade()
	{
		if( isReadyForInput && betTimes < BET_MAX_TIMES && Game.DubZilch.last_awarded_amount > 0) {
			isReadyForInput = false;
			
			Game.DubZilch.draw(Game.DubZilch.SPADE);
			betTimes++;
			Invoke("getNewCardAndCheck", DELAY_CARD);
		}
	}

	private void chooseHeart()
	{
		if( isReadyForInput && betTimes < BET_MAX_TIMES && Game.DubZilch.last_awarded_amount > 0) {
			isReadyForInput = false;
			
			Game.DubZilch.draw(Game.DubZilch.HEART);
			betTimes++;
			Invoke("getNewCardAndCheck", DELAY_CARD);
		}
	}

	private void chooseClub()
	{
		if( isReadyForInput && betTimes < BET_MAX_TIMES && Game.DubZilch.last_awarded_amount > 0) {
			isReadyForInput = false;
			
			Game.DubZilch.draw(Game.DubZilch.CLUB);
			betTimes++;
			Invoke("getNewCardAndCheck", DELAY_CARD);
		}
	}

	private void chooseDiamond()
	{
		if( isReadyForInput && betTimes < BET_MAX_TIMES && Game.DubZilch.last_awarded_amount > 0) {
			isReadyForInput = false;
			
			Game.DubZilch.draw(Game.DubZilch.DIAMOND);
			betTimes++;
			Invoke("getNewCardAndCheck", DELAY_CARD);
		}
	}

	private void getNewCardAndCheck()
	{
		// Only adds and flips the drawn card; the win or loss check waits until removeCardFirst
		// runs.
		addCard(Game.DubZilch.cardDrawn, false).PlayFlipAnimation();
	}
	
	//removes the first card, then rearranges the rest and checks the result
	public void removeCardFirst()
	{
		// With an empty list nothing is removed, but the check is still scheduled.
		if (cards.Count>0) {
			Destroy(cards[0].gameObject);
			cards.RemoveAt(0);
			numOfCards--;
		}
			
		Invoke("rearrangeAndCheck", 0.01f);
	}
	
	private void rearrangeAndCheck()
	{
		rearrangeCardsDepthPosition();
		setWinnings();
		
		//lost
		if ( Game.DubZilch.last_awarded_amount <= 0)
		{
			var isTimedOfferActive = MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale3_DoubleUp);

			//if timed sale not active show the second chance button but don't do anything else
			if(!isTimedOfferActive && !shownSaleWindowThisRound && MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsFeatureEnabled){

				NGUITools.SetActive(secondChanceButton, true);

				if( Game.DubZilch.last_awarded_amount <= 0 ){
					takeLabel.text = Localization.Localize("EXIT");
				}

				ShowLostEffect();
			}

			//timed offer active and no retry shown yet, show retry
			else if (isTimedOfferActive && !retryShown){
				ShowRetry();

				Invoke("Reset", 4f);
			}
			//timed offer done/unavailable. disable manager
			else 
			{
				ShowLostEffect();
				DisableManagerDelayed(4f);
			}
		}
		//max bets reached
		else if (betTimes >= BET_MAX_TIMES)
		{
			// The screen turns off at 4 seconds while AddCredits gets a 4.2 argument.
			showWin.SetActive(true);
			Invoke("deactivateThis",4f);
			PlayerScore.Instance.AddCredits(Game.DubZilch.last_awarded_amount, 4.2f);
			MonoSingleton<LastWinLabel>.Instance.UpdateLastWin(Game.DubZilch.last_awarded_amount);
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
		else //normal situation
		{
			// A normal win keeps the round going, marked by a white glow instead of the red loss
			// glow.
			winGlow.SetActive(true);
			winGlowSprite.color = Color.white;
			winGlowTween.enabled = true;
			winGlowTween.Reset();
			winGlowTween.Play(true);
			MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.wins.doubleUpWinSound, "UI");
		}
	}

	private void ShowBuyLimitedOffer(){
		shownSaleWindowThisRound = true;
		updatingCycle = true;
		NGUITools.SetActive(secondChanceButton, false);
		MonoSingleton<SaleWindowManager>.Instance.SetSaleAndShow(SaleType.TimedSale3_DoubleUp);
	}
	
	private void setWinnings()
	{
		//This if prevents last_awarded_amount from being updated while we're doing the count animation
		if(countUp.gameObject.activeInHierarchy) {
			countUp.SetText(Game.DubZilch.last_awarded_amount);
		}
		// Show the current amount doubled and quadrupled.
		twoTimesWinningLabel.text = (Game.DubZilch.last_awarded_amount * 2).ToString(Game.numberFormatInt);
		fourTimesWinningLabel.text = (Game.DubZilch.last_awarded_amount * 4).ToString(Game.numberFormatInt);		
	}
	
	private void deactivateThis()
	{
		gameObject.SetActive(false);
	}

	#region Purchase handling

	private void OnPurchaseFailed( IEventObject eventObject)
	{
		// Listens for "ClosedLimitedTimeOffer" and closes the screen after 0.1 seconds.
		DisableManagerDelayed(0.1f);
	}
	
	private void ShowRetry(float delay = 0.05f){
		retryShown = true;

		// The activeSelf check is needed because Unity cannot start a coroutine on an inactive
		// object.
		if(gameObject != null && gameObject.activeSelf){
			StartCoroutine(ShowRetryEffect(delay));
		}
	}

	private void DisableManagerDelayed(float time){
		Invoke("deactivateThis",time);
		// Updates the last-win label with the current amount, which after a loss is zero or less.
		MonoSingleton<LastWinLabel>.Instance.UpdateLastWin(Game.DubZilch.last_awarded_amount);
	}

	private void ShowLostEffect(){
		winGlow.SetActive(true);
		winGlowSprite.color = Color.red;
		winGlowTween.enabled = true;
		winGlowTween.Reset();
		winGlowTween.Play(true);

		showLost.SetActive(true);
	}

	private IEnumerator ShowRetryEffect(float delay = 0.05f) {
		yield return new WaitForSeconds(delay);
		showRetry.SetActive(true);
	}

	private void OnPurchaseComplete(NativePurchase purchase)
	{
		// After a purchase, a still-active offer shows the retry marker at 4 seconds and resets
		// the round at 8.
		bool isTimedOfferActive = MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale3_DoubleUp);

		if( isTimedOfferActive ) {
			ShowRetry(4f);
			Invoke("Reset", 8f);
		}
	}
	
	/// <summary>
	/// The NativePurchase overload registered as the purchase-failure listener does nothing; only
	/// the event overload closes the screen.
	/// </summary>
	private void OnPurchaseFailed (NativePurchase purchase)
	{}
	#endregion
}
