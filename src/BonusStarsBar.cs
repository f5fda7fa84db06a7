/*
 * Shows a row of star objects for accumulated free spin symbols, only on reels-one or tumbler
 * machines; for any other machine it deactivates itself at Start. ResetVisibleStars takes the
 * count from the machine. DestinationReached adds one star and forwards free spin updates to
 * FreeSpinUI. GetNextBonusStar returns the next hidden star, or the last star once all are shown.
 */
using UnityEngine;
using System.Collections;

public class BonusStarsBar : MonoBehaviour
{
	private int visibleStars=0;
	private int lastVisibleStars=0;
	public GameObject[] stars;
    private ReelsOneSlotMachine reelsOneSlotMachine;
    private TumblerSlotMachine tumblerMachine;
	
	public void Start()
	{
		ResetVisibleStars();
        reelsOneSlotMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as ReelsOneSlotMachine;
        tumblerMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as TumblerSlotMachine;

        if ((reelsOneSlotMachine == null) && (tumblerMachine == null))
        {
			NGUITools.SetActive(gameObject, false);
        }
	}
	
	public void Update()
	{
	}


	public void DestinationReached()
	{
		if (gameObject.activeInHierarchy)
		{
			// The coroutine needs an active object, so an inactive bar adds no star but still
			// updates FreeSpinUI.
			StartCoroutine(SetVisibleStarsDelayed(visibleStars+1,0.0f));
		}

        if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.freespinsGained>0)
        {
            MonoSingleton<FreeSpinUI>.Instance.freeSpinReachedBonusStar(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.freespinsGained);
		}

        MonoSingleton<FreeSpinUI>.Instance.RefreshStarsInBar();
	}

	public void SetVisibleStars(int setTo, float delay)
	{
		if (gameObject.activeSelf)
			StartCoroutine(SetVisibleStarsDelayed(setTo, delay));
	}
	
	
	IEnumerator SetVisibleStarsDelayed(int setTo, float delay)
	{
        yield return new WaitForSeconds(delay);

		// Stars only grow here. A target at or below the current count does nothing, except 0,
		// which resets from the machine. A target above stars.Length is logged and ignored. With 2
		// visible and setTo 4, stars 2 and 3 turn on.
		if (setTo > 0 && visibleStars < setTo)
		{
            if (setTo <= stars.Length)
            {
                for (int i = visibleStars; i < setTo; i++)
                {
                    NGUITools.SetActive(stars[i], true);
                }
                visibleStars = setTo;
            }
            else
            {
                Debug.LogWarning("Tried to set star to " + setTo + " (too high? max = " + stars.Length + ")");
            }
		}
        else if (setTo == 0)
        {
            ResetVisibleStars();
        }

	}
	
	
	
	public void ResetVisibleStars()
	{
        if (reelsOneSlotMachine != null)
        {
            visibleStars = reelsOneSlotMachine.accumulatedFreespinSymbols;
        }
        else if (tumblerMachine != null)
        {
            visibleStars = tumblerMachine.accumulatedFreespinSymbols;
        }
        else
        {
            visibleStars = 0;
        }

		for (int i=0; i<stars.Length; i++)
		{
            NGUITools.SetActive(stars[i], i < visibleStars);
		}
	}

	public Transform GetNextBonusStar()
	{
		if (visibleStars < stars.Length)
			return stars[visibleStars].transform;
		
		return stars[stars.Length-1].transform;
	}

}
