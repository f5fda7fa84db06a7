/*
 * Runs the wheel minigame. Start reads the stored spin count from PlayerPrefs and fills the wedges
 * with payouts scaled by the machine, using mega payouts when the coming spin completes a cycle of
 * five. SpinClicked rolls a table index, finds the wedge showing that payout, spins GameWheel to
 * it, saves progress and credits the machine. SpinComplete then plays the win effects and queues
 * the result windows.
 */
using UnityEngine;
using System.Linq;

public class WheelManager : MonoBehaviour
{
	static int itemsToFind = 5;
	public MiniGameLoadAtlas miniGameLoadAtlas;
	public WheelWedge[] wheelWedges;
	bool colorizeWedges;
	
	public GameWheel gameWheel;
	
	public AudioClip spinSound;
	public AudioClip winSound;
	public AudioClip collectSound;
	
	/// <summary>
	/// Wedge i uses values[i] or megaValues[i] together with colors[i], so wheelWedges must follow
	/// the same order and hold at most 16 entries.
	/// </summary>
	static decimal[] values = {0.14m,0.14m,0.12m,0.12m,0.09m,0.09m,0.09m,0.09m,0.07m,0.07m,0.07m,0.07m,0.05m,0.05m,0.03m,0.03m};
	static decimal[] megaValues = {3,3,3,3,2,2,2,2,1.5m,1.5m,1.5m,1.5m,1,1,1,1};
	static WheelWedgeValue[] colors = {	WheelWedgeValue.BIG,WheelWedgeValue.BIG,WheelWedgeValue.BIG,WheelWedgeValue.BIG,
										WheelWedgeValue.HIGH,WheelWedgeValue.HIGH,WheelWedgeValue.HIGH,WheelWedgeValue.HIGH,
										WheelWedgeValue.MEDIUM,WheelWedgeValue.MEDIUM,WheelWedgeValue.MEDIUM,WheelWedgeValue.MEDIUM,
										WheelWedgeValue.LOW,WheelWedgeValue.LOW,WheelWedgeValue.LOW,WheelWedgeValue.LOW,};
	static decimal winnings = 0;
	static int itemsFound = 0;
	
	bool initializing = true;
	
	WheelGameUI wheelGameUI;
	
	WheelWedge rolledWedge;
	
	static RandomSet roller = new RandomSet();
	
	bool locked = true;
	
	bool firstPressed = true;
	
	// Use this for initialization
	public void Start ()
	{
		SetWheel();
		wheelGameUI = FindObjectOfType(typeof(WheelGameUI)) as WheelGameUI;
		// The modulo keeps the loaded count in the range 0..4.
		itemsFound = PlayerPrefs.GetInt("Wheel_ItemsFound") % itemsToFind;
		roller.clear();
		roller.addIntRange(0,values.Length-1);
		winnings = 0;
		locked = false;
		
		// A stored count of 4 makes this the fifth spin, so the mega notice is shown and mega
		// payouts fill the wedges.
		if(itemsFound+1 == itemsToFind)
		{
			wheelGameUI.ShowMegaTime();
		}
		
		for(int i = 0; i < wheelWedges.Length; i++)
		{
			wheelWedges[i].colorize = this.colorizeWedges;
			if(itemsFound+1 == itemsToFind)
			{
				Debug.Log ("MMMEGA");
				wheelWedges[i].isMega = true;	
				wheelWedges[i].Value = SlotsEngine.Instance.machine.calcMinigameWinnings(megaValues[i],true);
				wheelWedges[i].SetColor(colors[i],true);
			}
			else
			{
				wheelWedges[i].Value = SlotsEngine.Instance.machine.calcMinigameWinnings(values[i],true);
				wheelWedges[i].SetColor(colors[i],false);
			}
		}
	}
	
	public void SetWheel() 
	{
		string gameName;
		// Without app data, the name comes from the atlas loader. Names not handled by the switch
		// leave colorizeWedges false.
		if (SlotsApp.Data == null)
		{
			gameName = miniGameLoadAtlas.gameName.ToString();
		}
		else
		{
			gameName = SlotsApp.getGame().ToString();
		}
		
		switch (gameName)
		{
			case "SlotsRomance":
				colorizeWedges = true;
			break;
			
			case "BibleSlots":
				colorizeWedges = false;
			break;
			
			case "FairyTale":
				colorizeWedges = false;
			break;
			
			case "SlotsHeaven":
				colorizeWedges = true;
			break;
		}
	}
	
	#region EVENTS
	
	public void SpinClicked()
	{
		// The instructions are hidden on the first press, even if the wheel is locked.
		if(firstPressed)
		{
			wheelGameUI.instructionsScreen.SetActive(false);
			firstPressed = false;
		}
		
		if(locked)
			return;
		// Set before rolling, so any further presses return early.
		locked = true;
		itemsFound++;
		// itemsFound has just been incremented, so reaching 5 matches the mega layout that Start
		// chose when the count was 4.
		winnings = itemsFound == itemsToFind ? 
								SlotsEngine.Instance.machine.calcMinigameWinnings(megaValues[roller.roll(false)],true)
								 : SlotsEngine.Instance.machine.calcMinigameWinnings(values[roller.roll(false)],true); 
		
		Debug.LogWarning("!! "+winnings);
						
		// The wedge is matched by its displayed Value, not by index. Table entries with equal
		// values resolve to the first wedge that shows that amount.
		rolledWedge = wheelWedges.First(wdg => wdg.Value == winnings);
		
		SpinToRolledWedge();
		SoundManager.PlaySFX(spinSound);
		
		if(itemsFound >= itemsToFind)
		{
			// Wraps 5 back to 0 before the count is saved.
			itemsFound = itemsFound % itemsToFind;
		}
		
		PlayerPrefs.SetInt("Wheel_ItemsFound",itemsFound);
		SlotsEngine.Instance.machine.minigameCreditValue += winnings;
	}
	
	public void ShowNextTurnUI()
	{
	}
	
	
	public void HideBackgroundGame()
	{
		if(GameControlUI.Instance != null)
		{
			GameControlUI.Instance.SuspendMainGame();
		}
	}
	
	public void SpinToRolledWedge()
	{
		gameWheel.SpinTo(rolledWedge);
		Debug.Log (rolledWedge.Value);
	}
	
	public void SpinComplete()
	{
		SoundManager.PlaySFX(winSound);
		rolledWedge.AnimateWin();
		wheelGameUI.ShowMegaProgress(itemsFound,itemsToFind);
		wheelGameUI.ShowResults(winnings);
		// The collect sound plays 4 seconds after the win, through Invoke by method name.
		Invoke("playCollect",4f);
	}
	
	void playCollect()
	{
		SoundManager.PlaySFX(collectSound);
	}
	
	#endregion EVENTS
	
	
	/// <summary>
	/// Rebuilds the roller and advances the static count shared with SpinClicked, without saving
	/// that count to PlayerPrefs.
	/// </summary>
	public static decimal sampleGame()
	{
		roller.clear();
		roller.addIntRange(0,values.Length-1);
		itemsFound++;
		winnings = itemsFound == itemsToFind ? 
								SlotsEngine.Instance.machine.calcMinigameWinnings(megaValues[roller.roll(false)],true)
								 : SlotsEngine.Instance.machine.calcMinigameWinnings(values[roller.roll(false)],true); 
		
		if(itemsFound >= itemsToFind)
		{
			itemsFound = itemsFound % itemsToFind;
		}
		return winnings;
	}
}
