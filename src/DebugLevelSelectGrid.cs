/*
 * Fills a UIGrid at Start with one DebugLevelSelectButton per level from LevelManager, then lays
 * them out. When a child button calls LevelSelected upward, it shows the chosen name and turns on
 * a fade panel.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(UIGrid))]
public class DebugLevelSelectGrid : MonoBehaviour
{
    private UIGrid grid;

    public DebugLevelSelectButton buttonPrefab;
    public UIPanel fullFadeScreenPanel;

    public UILabel debugNextLevelLabel;

    public List<string> levelsAdded = new List<string>();

    void Start()
    {
        grid = GetComponent<UIGrid>();
        for (int i = 0; i < LevelManager.Instance.levels.Length; i++)
        {
            AddLevel(LevelManager.Instance.levels[i]);
        }

        grid.Reposition(false);
    }

    void AddLevel(LevelDefinition lvl, bool unavailable=false)
    {
        GameObject button = NGUITools.AddChild(grid.gameObject, buttonPrefab.gameObject);
        // A three-digit index suffix, so the fifth button gets 004. This keeps the names in order
        // if the grid sorts by name.
        button.name += levelsAdded.Count.ToString("000");
        var levelSelectButton = button.GetComponent<DebugLevelSelectButton>();
        levelSelectButton.Setup(lvl);
        if (unavailable)
        {
            NGUITools.SetActive(levelSelectButton.lockSprite.gameObject, true);
            levelSelectButton.buttonSprite.color = Color.black;
        }
        // The count of this list sets the next button's name suffix.
        levelsAdded.Add(lvl.name);
    }

    public void LevelSelected()
    {
        if (debugNextLevelLabel)
        {
            debugNextLevelLabel.text = DebugLevelSelectButton.nextLevelToLoad;
        }
        if (fullFadeScreenPanel)
        {
            NGUITools.SetActive(fullFadeScreenPanel.gameObject, true);
        }
    }
}
