/*
 * Shows the current level's collection tier in the in-game side bar: one star per reached level up
 * to the star count, and diamonds beyond level 2. From level 2 up it also turns on the scale tween
 * and the extender area. It redraws on enable and whenever the static refresh action runs.
 * Clicking the background box opens the collection info for the level.
 */
using System;
using UnityEngine;
using System.Linq;

public class DalneVexCollectionInGameSideBar : MonoBehaviour
{
    public GameObject[] stars;
    public GameObject[] diamonds;
    public GameObject diamondExtenderArea;
    public TweenScale bgBoxScaleTween;
    public GameObject bgBoxButton;
    /// <summary>
    /// Starts as an empty delegate, so invoking it works with no subscribers; each instance adds
    /// its handler in Awake and removes it in OnDestroy.
    /// </summary>
    public static Action refresh = () => {};
    
    void Awake()
    {
        refresh += onRefresh;
        UIEventListener.Get(bgBoxButton).onClick += onClickBar;
    }
    
    void OnDestroy()
    {
        refresh -= onRefresh;
    }
    
    void onRefresh()
    {
        setupUI();
    }
    
    void OnEnable()
    {
       setupUI();
    }
    
    void setupUI()
    {
        
        foreach (GameObject star in stars)
        {
            star.SetActive(false);
        }
        
        foreach (GameObject diamond in diamonds)
        {
            diamond.SetActive(false);
        }
        diamondExtenderArea.SetActive(false);
        bgBoxScaleTween.enabled = false;
        
        
        if (DalneVexCollectionsManager.machineNameToCollectedNumber.ContainsKey( LevelManager.CurrentLevel.levelName))
        {
            int currentLevel = DalneVexCollectionsManager.getClosestLevelFromAmount( LevelManager.CurrentLevel.levelName, DalneVexCollectionsManager.machineNameToCollectedNumber[ LevelManager.CurrentLevel.levelName]);
            
            // Levels are zero-based, so level 1 shows 2 stars, and Min caps the count at the array
            // length.
            int currentStarLevel = Mathf.Min(stars.Length, (currentLevel + 1));
            
            for (int i = 0; i < currentStarLevel; i++)
            {
                stars[i].SetActive(true);
            }
            
            if (currentLevel > 2)
            {
                // Example: level 4 activates diamonds 0 and 1.
                int currentDiamondLevel = currentLevel - 2;
                for (int i = 0; i < currentDiamondLevel; i++)
                {
                    diamonds[i].SetActive(true);
                }
                bgBoxScaleTween.enabled = true;
                diamondExtenderArea.SetActive(true);
            }
            else if (currentLevel == 2)
            {
                bgBoxScaleTween.enabled = true;
                diamondExtenderArea.SetActive(true);
            }
        }
    }
    
    void onClickBar(GameObject Sender)
    {
        DalneVexCollectionsManager.showCollectionInfo( LevelManager.CurrentLevel.levelName );
    }
}
