/*
 * Shows the last-played machine's collection progress as a row of stars, switching to a row of
 * diamonds once the level reaches the last star slot. setupUI hides both groups and all sprites
 * and labels, then calls updateUI if the manager is ready. updateUI picks the row, checks each
 * reached slot and labels each unreached slot with its threshold. OnEnable runs these only until
 * updateUI has run once; after that, callers such as the info window must call setupUI to redraw.
 */
using UnityEngine;

public class DalneVexCollectionDisplay : MonoBehaviour
{
    public GameObject starHolderGroup;
    public GameObject diamondHolderGroup;
    public UISprite[] stars;
    public UISprite[] starChecks;
    public UILabel[] starLables;
    
    public UISprite[] diamonds;
    public UISprite[] diamondChecks;
    public UILabel[] diamondLabels;
    private bool hasSetup = false;
    /// <summary>
    /// Set at the start of updateUI even when the manager isn't ready, so later enables stop
    /// updating either way.
    /// </summary>
    private bool hasDoneInitialUpdate = false;
    
    
    void OnEnable()
    {
        if (!hasDoneInitialUpdate && !hasSetup)
        {
            setupUI();
            updateUI();
        }
        else if (!hasDoneInitialUpdate && hasSetup)
        {
            updateUI();
        }
        
    }
    
    public void setupUI()
    {
        hasSetup = true;
        starHolderGroup.SetActive(false);
        diamondHolderGroup.SetActive(false);
        
        // The loop is bounded by stars.Length but also indexes the diamond arrays, so all six
        // arrays need at least that many elements.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].enabled = false;
            starChecks[i].enabled = false;
            starLables[i].enabled = false;

            diamonds[i].enabled = false;
            diamondChecks[i].enabled = false;
            diamondLabels[i].enabled = false;
        }

        if (!DalneVexCollectionsManager.isReady)
        {
            return;
        }
        
        updateUI();
    }
    
    public void updateUI()
    {
        hasDoneInitialUpdate = true;
        if (!DalneVexCollectionsManager.isReady)
        {
            return;
        }
        // -1 means no slot is reached, so a machine with no collected amount shows every slot as
        // an unmet threshold.
        int currentLevel = -1;
        if (DalneVexCollectionsManager.machineNameToCollectedNumber.ContainsKey( DalneVexCollectionsManager.lastMachineName))
        {
            currentLevel = DalneVexCollectionsManager.getClosestLevelFromAmount( DalneVexCollectionsManager.lastMachineName, DalneVexCollectionsManager.machineNameToCollectedNumber[ DalneVexCollectionsManager.lastMachineName]);
        }
        
        //ok, if we currently got a level above the stars, I want to halt progress on the stars, and change ui to diamonds.
        UILabel[] labels;
        UISprite[] checks;
        UISprite[] overlays;
        // Example with 3 stars: level 2 or higher selects diamonds. Level 4 becomes 4 - 3 = 1, so
        // diamond slots 0 and 1 are checked; level 2 becomes -1, a diamond row with nothing
        // reached.
        if (currentLevel >= (stars.Length - 1))
        {
            labels = diamondLabels;
            checks = diamondChecks;
            overlays = diamonds;
            if (diamondHolderGroup.activeInHierarchy == false)
            {
                starHolderGroup.SetActive(false);
                diamondHolderGroup.SetActive(true);
            }
            currentLevel = currentLevel - stars.Length;
        }
        else
        {
            labels = starLables;
            checks = starChecks;
            overlays = stars;
            if (starHolderGroup.activeInHierarchy == false)
            {
                starHolderGroup.SetActive(true);
                diamondHolderGroup.SetActive(false);
            }
        }
        
        for (int i = 0; i < overlays.Length; i++)
        {
            if (i <= currentLevel)
            {
                labels[i].enabled = false;
                checks[i].enabled = true;
                 //Hack in some swap/pop animation
                if (overlays[i].enabled == false)
                {
                    overlays[i].enabled = true;
                    // Turning the object off and on again restarts its components, so the pop
                    // effect plays only when a slot first becomes reached.
                    overlays[i].gameObject.SetActive(false);
                    overlays[i].gameObject.SetActive(true);
                }
            }
            else
            {
                labels[i].enabled = true;
                string[] baseAmount;
                // Diamond slot i shows the threshold of level i + stars.Length, matching the
                // subtraction above; with 3 stars, diamond slot 0 reads level 3.
                if (overlays == diamonds)
                {
                    baseAmount = MetricSystem.GetSplitConversion( (float) DalneVexCollectionsManager.getMachineLevelAmount( DalneVexCollectionsManager.lastMachineName, i + stars.Length));
                }
                else
                {
                    baseAmount = MetricSystem.GetSplitConversion( (float) DalneVexCollectionsManager.getMachineLevelAmount( DalneVexCollectionsManager.lastMachineName, i ));
                }
                labels[i].text = baseAmount[0] + baseAmount[1];
            }
        }
    }
}
