/*
 * Fills in the jackpot amount under each bet prompt button. For each assigned JackpotLabel, it
 * asks BetPrompt on the same object for that button's Economy index and reads the progressive
 * jackpot total for that bet. A positive total shows the label and its parent and hides the
 * matching NoJackpotLabel; otherwise the reverse happens. Nothing changes while the jackpot data
 * is not ready, and the update runs on Start and on each later enable.
 */
using UnityEngine;

public class BetPromptJackpot : MonoBehaviour {
    private bool initialized = false;
    private bool started = false;
    
    /*
     * apparently it helps having 2 seperate labels of each for correct positioning
     */
    public UILabel[] JackpotLabel = new UILabel[5];
    public UILabel[] NoJackpotLabel = new UILabel[5];

	private void Start () 
    {
        started = true;
        CalculateJackpot();
	}

    private void OnEnable()
    {
        if (started)
        {
            CalculateJackpot();
        }
    }

    private void CalculateJackpot()
    {
        BetPrompt bp = GetComponent<BetPrompt>();
        ProgressiveJackpot engine = new ProgressiveJackpot(0);
        initialized = engine.DataReady();

        decimal currentJackpot = 0;
        int indexPos = 0;

        if (initialized)
        {
            for (int i = 0; i < JackpotLabel.Length; i++)
            {
                if (JackpotLabel[i])
                {
                    // Label slot i is read as bet button slot i, so JackpotLabel must be ordered
                    // like the bet buttons.
                    indexPos = bp.GetBetIndex(i);
                    currentJackpot = engine.jackpotTotalForBetLevel(Economy.getBet(indexPos));


                    if (currentJackpot > 0)
                    {
                        NGUITools.SetActive(JackpotLabel[i].gameObject.transform.parent.gameObject, true);
                        NGUITools.SetActive(JackpotLabel[i].gameObject, true);
                        if (NoJackpotLabel[i])
                        {
                            NGUITools.SetActive(NoJackpotLabel[i].gameObject, false);
                        }
                        // Shown in whole units with thousands separators, so 1234567.8 becomes
                        // $1,234,568.
                        JackpotLabel[i].text = "$" + currentJackpot.ToString("#,##0");
                    }
                    else
                    {
                        // currently panel needs 2 extra position to adjust alignment
                        NGUITools.SetActive(JackpotLabel[i].gameObject, false);
                        NGUITools.SetActive(JackpotLabel[i].gameObject.transform.parent.gameObject, false);
                        NGUITools.SetActive(NoJackpotLabel[i].gameObject, true);
                    }
                }
            }
        }
    }
}
