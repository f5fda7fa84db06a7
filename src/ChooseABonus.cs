/*
 * Runs the free-spins pick: it shows the free-spins payout, lets the player pick one button and
 * reveals the multiplier. The picked button shows the machine's freespinTotalMult; the others show
 * rolled decoy values and fade out. When the picked result reaches resultTweenTo, ShowTotal counts
 * up payout times multiplier, then the panel hides and that product goes to FreeSpinUI. The
 * current machine must cast to FiveStarSlotMachine for any of this to work.
 */
using UnityEngine;

public class ChooseABonus : MonoBehaviour 
{
	//	free spins
	public ChooseBonusButton[] chooseButtons;
	public UILabel	winAmount;
	public Transform resultTweenTo;
	public CountUpLabel resultCountUpTotal;
	
	private FiveStarSlotMachine _fiveStarSlotMachine;
	private FiveStarSlotMachine fiveStarSlotMachine
	{
		get
		{
			// The cast is cached once it succeeds; a failed cast logs, returns null and is tried
			// again on the next access.
			if ( _fiveStarSlotMachine == null )
			{
				_fiveStarSlotMachine = SlotsEngine.Instance.machine as FiveStarSlotMachine;
				if ( _fiveStarSlotMachine == null )
				{
					Debug.LogError("Unable to cast machine " + SlotsEngine.Instance.machine.type.ToString() + " as FiveStarSlotMachine");
				}
			}
			return _fiveStarSlotMachine;
		}
	}
	
	void Start()
	{
		
		foreach (ChooseBonusButton cb in chooseButtons)
		{
			// Handlers are added once here, while OnEnable re-enables the buttons each time the
			// panel is shown.
			UIEventListener.Get(cb.button.gameObject).onClick += onButtonClicked;
			cb.button.isEnabled = true;
		}
		
	}
	
	private void OnEnable()
	{
		NGUITools.SetActive(resultCountUpTotal.gameObject, false);
		winAmount.text = fiveStarSlotMachine.totalFreespinPayout.ToString(Game.numberFormatInt) + " x";
		foreach (ChooseBonusButton cb in chooseButtons)
		{
			cb.button.isEnabled = true;
		}
	}
	
	void Update()
	{
	}
	
	private void onButtonClicked(GameObject sender)
	{
		// Stops the picked button from being clicked again.
		sender.collider.enabled = false;
		
		// Max totalRoll for this button.
		RandomSet randomSet = new RandomSet();
		// Values shown on the buttons not picked are rolled from this set, built with
		// addIntRange(1,5).
		randomSet.addIntRange(1,5);
		int totalRoll = randomSet.use(fiveStarSlotMachine.freespinTotalMult);
		
		
		foreach (ChooseBonusButton cb in chooseButtons)
		{

			if (cb.button.gameObject == sender)
			{
				NGUITools.SetActive(cb.resultLabel.gameObject, true);
				TweenTransform.Begin(cb.fallAnimationTween.gameObject, 0.5f, cb.fallTo).delay = 0;
				cb.resultLabel.alpha = 1.0f;
				cb.resultLabel.text = ""+fiveStarSlotMachine.freespinTotalMult;
				// After the 0.5 s fall, the result root moves to resultTweenTo in 0.35 s and
				// ShowTotal is then sent to this object.
				TweenTransform tt = TweenTransform.Begin(cb.resultRoot.gameObject, 0.35f, resultTweenTo);
				tt.method = UITweener.Method.EaseIn;
				tt.delay = 0.5f;
				tt.callWhenFinished = "ShowTotal";
				tt.eventReceiver = this.gameObject;
			}
			else
			{
				Debug.Log("not chosen "+cb.name);
				NGUITools.SetActive(cb.resultLabel.gameObject, true);
				cb.resultLabel.alpha = 0.6f;
				cb.resultLabel.text = ""+randomSet.roll(false);
				cb.ResetPosition();
				cb.button.isEnabled = false;
				TweenTransform.Begin(cb.fallAnimationTween.gameObject, 0.5f, cb.fallTo).delay = 0.3f;
				TweenAlpha.Begin(cb.resultLabel.gameObject, 0.3f , 0).delay = 0.3f; // alpha to 0
			}
		}
	}
	
	void ShowTotal()
	{
		NGUITools.SetActive(resultCountUpTotal.gameObject, true);
		
		if (fiveStarSlotMachine == null)
			Debug.LogError("Not five star!!");
		
		if (resultCountUpTotal == null)
			Debug.LogError("resultCountUpTotal is null. Not five star?");
		
		// Counts up to payout times multiplier, e.g. 200 x 3 = 600.
		resultCountUpTotal.SetText (fiveStarSlotMachine.totalFreespinPayout * fiveStarSlotMachine.freespinTotalMult, fiveStarSlotMachine.totalFreespinPayout);
		// Hides the panel 0.3 s after the count-up should have ended.
		Invoke("ShowFreeSpinsFinished", resultCountUpTotal.countDuration + 0.3f);
	}
	
	void ShowFreeSpinsFinished()
	{
		NGUITools.SetActive(gameObject, false);
		FreeSpinUI.Instance.SpinResults(fiveStarSlotMachine.totalFreespinPayout	*  fiveStarSlotMachine.freespinTotalMult);
	}
	
}
