/*
 * Mirrors a five-star slot machine's freespinStarsLocked flags onto one star sprite per reel.
 * Notifications drive it: a free spin starting makes the star at the current token count go wild
 * with a rainbow reel effect, and spin end (after 0.4 s) or free-spins end re-syncs the stars from
 * the machine. On Start the bar snaps onto a mount object if one exists and hides every star
 * before the first sync.
 */
using UnityEngine;

public class FiveStarFillBar : MonoBehaviour
{
	public FiveStarFilledSprite[] filledStars = new FiveStarFilledSprite[5];

	private FiveStarBarTransformMount mountToTransform;

	private FiveStarSlotMachine _fiveStarMachine;

	/// <summary>
	/// Cached lazily; stays null, and is looked up again on each access, while the engine's machine
	/// is not a FiveStarSlotMachine.
	/// </summary>
	private FiveStarSlotMachine fiveStarMachine
	{
		get
		{
			if (_fiveStarMachine == null)
			{
				_fiveStarMachine = (SlotsEngine.Instance.machine as FiveStarSlotMachine);
			}
			return _fiveStarMachine;
		}
	}

	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsStart");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsEnd");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		NotificationCenter.DefaultCenter.AddObserver(this, "LoadLevelClicked");
	}

	private void Start()
	{
		mountToTransform = Object.FindObjectOfType<FiveStarBarTransformMount>();
		if ((bool)mountToTransform)
		{
			// Both end up under the same parent, so copying the mount's local position and
			// rotation places the bar exactly where the mount sits.
			mountToTransform.transform.parent = base.transform.parent;
			base.transform.localPosition = mountToTransform.transform.localPosition;
			base.transform.localRotation = mountToTransform.transform.localRotation;
		}
		if (fiveStarMachine == null)
		{
			Debug.LogError("SlotsEngine.Instance.machine is not a five star machine!");
		}
		FiveStarFilledSprite[] array = filledStars;
		foreach (FiveStarFilledSprite fiveStarFilledSprite in array)
		{
			NGUITools.SetActive(fiveStarFilledSprite.gameObject, false);
		}
		LoadFiveStarProgress();
	}

	private void FillStar(int index)
	{
		NGUITools.SetActive(filledStars[index].gameObject, false);
	}

	public bool IsFilled(int reel)
	{
		return filledStars[reel].gameObject.activeSelf;
	}

	private void DestinationReached()
	{
		UpdateUI();
	}

	private void UpdateUI()
	{
		for (int i = 0; i < filledStars.Length; i++)
		{
			// Only touches stars whose visibility differs from the locked flag, e.g. locked true
			// with the star hidden turns it on.
			if (fiveStarMachine.freespinStarsLocked[i] != filledStars[i].gameObject.activeSelf)
			{
				NGUITools.SetActive(filledStars[i].gameObject, fiveStarMachine.freespinStarsLocked[i]);
			}
		}
	}

	public void TurnToWild(int reel)
	{
		filledStars[reel].GoWild();
		// On the last reel there is no next reel; otherwise the next reel's rainbow effect and
		// wild are cleared.
		if (reel < SlotsEngine.Instance.machine.numberOfReels - 1)
		{
			ReelsManager.Instance.reelFX.Stop<ReelFX.ReelFXTypeScrollingRainbow>(reel + 1);
			FreeSpinUI.Instance.fiveStarsFillBar.filledStars[reel + 1].HideWild();
		}
	}

	private void OnFreeSpinsStart()
	{
	}

	private void OnFreeSpinsEnd()
	{
		UpdateUI();
	}

	public void SpinFinished(int reelNumber)
	{
		if (!fiveStarMachine.freespinStarsLocked[reelNumber])
		{
			NGUITools.SetActive(filledStars[reelNumber].gameObject, false);
		}
	}

	private void OnSpinStarted(Notification notification)
	{
		if (SlotsEngine.Instance.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			int tokenCount = SlotsEngine.Instance.machine.GetTokenCount(SlotMachine.SpinType.FREESPIN);
			FreeSpinUI.Instance.fiveStarsFillBar.filledStars[tokenCount].GoWild();
			ReelsManager.Instance.reelFX.Play<ReelFX.ReelFXTypeScrollingRainbow>(tokenCount);
		}
	}

	private void OnSpinEnded(Notification notification)
	{
		Invoke("UpdateUI", 0.4f);
	}

	public void LoadFiveStarProgress()
	{
		UpdateUI();
	}
}
