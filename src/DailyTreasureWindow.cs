/*
 * Shows the daily treasure chests as a 3×3 NGUI grid bound to DailyTreasureManager data. On
 * enable, the window registers for the manager's notifications, creates the chests once and
 * refreshes. The refresh reloads the manager data and, after the frame ends, binds each display
 * slot to a manager row through chestIndexPos. When more than one chest is closed and
 * canPlayAnimation allows it, a shuffle follows. First the prize labels flash on and off through
 * timed Invoke calls. Then startSwap and doRandomIndexUntilAnimationFinished repeatedly swap
 * random pairs of chests, with chest colliders disabled until the shuffle ends. canPlayAnimation
 * and chestIndexPos are static, so the shuffle result survives reopening the window until
 * DailyReset restores them.
 */
using UnityEngine;
using TreasurePrizes = System.Collections.Generic;

public class DailyTreasureWindow : MonoBehaviour 
{
	const string details = "WORTH MORE THAN $15";
	
	[SerializeField] private UILabel titleLabel;
	
	public UILabel headerLabel;
	public UILabel chanceLabel;
	public UILabel[] chancePackLabels;
	public UILabel[] chanceAmountLabels;
	public UILabel timeLabel;
	public UILabel jackpotLabel;
	
	public GameObject treasurePanel;
	public GameObject chancePanel;
	public GameObject getMoreChancesButton;
	
	public GameObject treasureChestPrefab;
	public GameObject treasureChestParent;
	bool isInitialized = false;
	bool isRegistered;

	public ParticleSystem heyClouds;

	public DailyTreasureChest[] treasureChests;

	/// <summary>
	/// Grid slots three wide, 90 units apart horizontally and 70 units apart vertically.
	/// </summary>
	static Vector3[] chestPositions = new Vector3[] {
			new Vector3(-90f,  60f, 0f),new Vector3(0f,  60f, 0f),new Vector3(90f,  60f, 0f),
			new Vector3(-90f, -10f, 0f),new Vector3(0f, -10f, 0f),new Vector3(90f, -10f, 0f),
			new Vector3(-90f, -80f, 0f),new Vector3(0f, -80f, 0f),new Vector3(90f, -80f, 0f)
		};
	/// <summary>
	/// Maps display slot i to a row of the manager's dailyTreasureOddsPrizes; each swap exchanges
	/// two entries.
	/// </summary>
	static int[] chestIndexPos = new int[]{0,1,2,3,4,5,6,7,8};

	private System.DateTime animationStart;
	
	public AudioClip shuffleClip;
	public AudioClip boxSelectedClip;

	static private bool canPlayAnimation = true;
	/// <summary>
	/// Per-slot flag for whether the prize label is currently shown during the flash phase.
	/// </summary>
	bool[] isChestOpen;

	bool isPlayingAnimation = false;

	private int[][] dailyTreasureOddsPrizes
	{
		get
		{
			return DailyTreasureManager.Instance.dailyTreasureOddsPrizes;
		}
	}

	public bool IsPlayingAnimation
	{
		get
		{
			return this.isPlayingAnimation;
		}
	}
	
	void OnEnable()
	{
		isPlayingAnimation = false;
		getMoreChancesButton.collider.enabled = true;
		// Clears coroutines left from an earlier opening before the refresh starts a new one.
		this.StopAllCoroutines();

		Register();
		CreateChests();
		titleLabel.text = DailyTreasureManager.GameIsDailyTreasure ? Localization.Localize("daily") : Localization.Localize("BONUS");
		RefreshWindow();
	}
	
	void Update()
	{
		timeLabel.text =  DailyTreasureManager.Instance.TimerMessage;
	}
	
	void OnDisable()
	{
		CancelInvoke();
		StopAllCoroutines();

		ClearParticles();
		UnRegister();
	}
	
	void Register()
	{
		// Guards against adding the same observer twice.
		if (isRegistered) return;
		isRegistered = true;
		NotificationCenter.DefaultCenter.AddObserver(this, "DailyTreasureTimeReset");
		NotificationCenter.DefaultCenter.AddObserver(this, "DailyTreasureUpdateChanceUI");
	}
	
	void UnRegister()
	{
		isRegistered = false;
		NotificationCenter.DefaultCenter.RemoveObserver(this, "DailyTreasureTimeReset");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "DailyTreasureUpdateChanceUI");
	}
	
	void DailyTreasureTimeReset()
	{
		DailyReset();
		RefreshWindow();
	}
	
	void DailyTreasureUpdateChanceUI()
	{
		UpdateChanceButton();
	}
	
	void CreateChests()
	{
		if (isInitialized) return;
		if (treasureChestPrefab == null)
		{
			D.LogClientError("Missing 'DailyTreasureChest' Prefab in DailyTreasureManager script", null);
			return;
		}
		
		// Runs once per window object. Chests are made children of treasureChestParent at 0.8
		// scale, with colliders off until the refresh enables them.
		treasureChests = new DailyTreasureChest[chestPositions.Length];
		for (int i = 0; i < chestPositions.Length; i++)
		{
			GameObject tempChest = NGUITools.AddChild(treasureChestParent, treasureChestPrefab);
			tempChest.transform.localPosition = chestPositions[i];
			tempChest.transform.localScale = new Vector3(.8f, .8f, .8f);
			treasureChests[i] = tempChest.GetComponent<DailyTreasureChest>();
			treasureChests[i].ColliderToggle(false);
			tempChest.name = "TreasureChest" + i.ToString("000");
		}
		isInitialized = true;
	}
	
	void RefreshWindow()
	{
		if (DailyTreasureManager.Instance.ResetToggle)
		{
			DailyReset();
		}
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(yieldRefreshWindow());
		}
	}
	
	System.Collections.IEnumerator yieldRefreshWindow()
	{
		// Binding waits until the end of the frame. Each chest receives its row's prize value,
		// whether that row is opened (state above 0), the row index and this window.
		DailyTreasureManager.Instance.LoadData();

		yield return new WaitForEndOfFrame();
		for (int i = 0; i < treasureChests.Length; i++)
		{
			treasureChests[i].setChest(dailyTreasureOddsPrizes[chestIndexPos[i]][0], (dailyTreasureOddsPrizes[chestIndexPos[i]][1] > 0), chestIndexPos[i], this);
		}
		
		string[] packPrices = DailyTreasureManager.Instance.ChancePackPrices;
		int[] packAmount = DailyTreasureManager.Instance.ChancePackAmount;
		for (int i = 0; i < chancePackLabels.Length; i++)
		{
			// Label slots beyond the manager's pack arrays show the sold-out text.
			if (i < packPrices.Length)
			{
				chancePackLabels[i].text = "$" + packPrices[i];
			}
			else
			{
				chancePackLabels[i].text = Localization.Localize("sold_out_upper");
			}
			chanceAmountLabels[i].text = packAmount[i] + "x";
		}
		UpdateChanceButton();
		
		// With one closed chest or fewer, there is nothing worth shuffling, so the chests become
		// clickable at once.
		if (canPlayAnimation && DailyTreasureManager.Instance.NumClosedChests() > 1)
		{
			SetAllChestColliders(false);
			ResetAndPlay();
		}
		else
		{
			SetAllChestColliders(true);
		}
		jackpotLabel.text = DailyTreasureManager.Instance.GetHighestPrize().ToString(Game.numberFormatInt);
	}
	
	void DailyReset()
	{
		DailyTreasureManager.Instance.ResetToggle = false;
		canPlayAnimation = true;
		// Restores the identity mapping, since the manager's reset closes every row in place.
		chestIndexPos = new int[]{0, 1, 2, 3, 4, 5, 6, 7, 8};
		UpdateChanceButton();
	}
	
	public void UpdateChanceButton()
	{
		if (DailyTreasureManager.Instance.NumChances <= 0)
		{
			NGUITools.SetActive(chanceLabel.gameObject, false);
			NGUITools.SetActive(getMoreChancesButton, true);
		}
		else
		{
			NGUITools.SetActive(chanceLabel.gameObject, true);
			chanceLabel.text = Localization.Localize("chances_colon_lower") + " " + DailyTreasureManager.Instance.NumChances;
			NGUITools.SetActive(getMoreChancesButton, false);
		}
	}
	
	public void OnGetMoreChancesButton()
	{
		if (DailyTreasureManager.Instance.NumChances <= 0)
		{
			NGUITools.SetActive(chancePanel, true);
			NGUITools.SetActive(treasurePanel, false);
		}
	}

	public void ResetAndPlay()
	{
		isPlayingAnimation = false;
		canPlayAnimation = false;
		getMoreChancesButton.collider.enabled = false;
		for (int i = 0; i < treasureChests.Length; i++)
		{
			// Stops each chest's position tween and puts every chest back on its own slot before
			// the shuffle.
			treasureChests[i].tP.enabled = false;
			treasureChests[i].tP.from = chestPositions[i];
			treasureChests[i].tP.to = chestPositions[i];
			treasureChests[i].gameObject.transform.localPosition = chestPositions[i];
		}

		isChestOpen = new bool[chestPositions.Length];
		for (int i = 0; i < isChestOpen.Length; i++)
		{
			isChestOpen[i] = false;
		}

		currCount = 0;
		count = 0;

		playAnimation();
	}

	void playAnimation()
	{
		CancelInvoke();
		isPlayingAnimation = true;

		// With nine chests, the first pass of labelToggle runs at 0 to 0.8 s and shows each label.
		// The second pass runs at 1.2 to 2.0 s and hides them again. startSwap begins at 2.6 s,
		// after both passes.
		float delay = .1f;
		for (int i = 0; i < treasureChests.Length; i++)
		{
			Invoke ("labelToggle", ((float)i * delay));
			Invoke ("labelToggle", ((float)i * delay) + (delay * 12f));
		}

		Invoke ("startSwap", 2.6f);

		heyClouds.Play();
	}

	void labelToggle()
	{
		// Chests already opened keep their open look and have their label left alone.
		if (!treasureChests[currCount].isOpen)
		{
			NGUITools.SetActive(treasureChests[currCount].valueLabel.gameObject, !isChestOpen[currCount]);
			treasureChests[currCount].changeTreasureChest(!isChestOpen[currCount]);
			isChestOpen[currCount] = !isChestOpen[currCount];
		}
		else
		{
			treasureChests[currCount].changeTreasureChest(true);
		}

		// Wraps after each pass of nine calls, so the second pass visits the chests in the same
		// order.
		currCount = (currCount + 1) % treasureChests.Length;
	}

	int currCount, count;
	public void startSwap()
	{

		// count starts at 0 and each swap adds 1, so swaps run for count 0 through 18, nineteen in
		// all. The shuffle sound plays on even counts. At 19 the shuffle ends: the button and
		// chest colliders are re-enabled and pending timers are cancelled.
		if (count <= treasureChests.Length * 2)
		{
			if (count % 2 == 0)
			{
				SoundManager.PlaySFX(shuffleClip);
			}

			if(this.enabled && this.gameObject.activeInHierarchy) //prevents assertion in Unity
				StartCoroutine(doRandomIndexUntilAnimationFinished());
		}
		else
		{
			isPlayingAnimation = false;
			getMoreChancesButton.collider.enabled = true;
			ClearTimedMethods();
			SetAllChestColliders(true);
			count ++;
		}
	}
	
	System.Collections.IEnumerator doRandomIndexUntilAnimationFinished()
	{
		TreasurePrizes.List<int> temp = new TreasurePrizes.List<int>();

		// Retries each frame until it finds a chest that isn't moving.
		int rdm = UnityEngine.Random.Range(0, treasureChests.Length);
		while (treasureChests[rdm].isAnimating)
		{
			rdm = UnityEngine.Random.Range(0, treasureChests.Length);
			yield return null;
		}
		temp.Add(rdm);

		// The second pick must differ from the first and must not be moving either.
		while (temp.Contains(rdm) || treasureChests[rdm].isAnimating)
		{
			rdm = UnityEngine.Random.Range(0, treasureChests.Length);

			yield return null;
		}
		temp.Add(rdm);
		
		treasureChests[temp[0]].startAnimating(chestPositions[temp[0]], chestPositions[temp[1]]);
		treasureChests[temp[1]].startAnimating(chestPositions[temp[1]], chestPositions[temp[0]]);

		// Swaps the array entries so treasureChests[i] stays the chest now moving to slot i, and
		// swaps chestIndexPos so the slot-to-row mapping follows the chest.
		DailyTreasureChest chestTemp = treasureChests[temp[0]];
		treasureChests[temp[0]] = treasureChests[temp[1]];
		treasureChests[temp[1]] = chestTemp;
		
		int tempIndex = chestIndexPos[temp[0]];
		chestIndexPos[temp[0]] = chestIndexPos[temp[1]];
		chestIndexPos[temp[1]] = tempIndex;

		count ++;
		// Waits for chest 0's tween duration and delay plus 0.05 s before the next swap, which
		// relies on all chests sharing the same tween timing.
		Invoke ("startSwap", treasureChests[0].tP.duration + treasureChests[0].tP.delay + .05f);
	}
	
	void ClearTimedMethods()
	{
		StopAllCoroutines();
		CancelInvoke();
	}
	
	void SetAllChestColliders(bool isActive)
	{
		for (int i = 0; i < treasureChests.Length; i++)
		{
			treasureChests[i].ColliderToggle(isActive);
		}
	}

	void ClearParticles()
	{
		if (treasureChests.Length > 0)
		{
			for (int i = 0; i < treasureChests.Length; i++)
			{
				treasureChests[i].coinsParticles.Stop();
				treasureChests[i].coinsParticles.Clear();
			}
		}
	}


	private void buyItemOne()
	{
		DailyTreasureManager.Instance.BuyItemOne();
	}
	
	private void buyItemTwo()
	{
		DailyTreasureManager.Instance.BuyItemTwo();
	}
	
	private void buyItemThree()
	{
		DailyTreasureManager.Instance.BuyItemThree();
	}
	
	private void onCloseButton()
	{
		// Deactivating the window triggers OnDisable, which cancels timers, clears particles and
		// unregisters observers.
		NGUITools.SetActive(this.gameObject, false);
	}
}
