/*
 * Info popup for the last-played machine: on enable it rebuilds the embedded collection display,
 * then fills the hint, best-amount, machine-name and heading labels.
 */
using UnityEngine;
using System;




public class DalneVexCollectionInfoWindow : ConnectionlessPopupSingleton<DalneVexCollectionInfoWindow> 
{
    public DalneVexCollectionDisplay collectionDisplay;
    public UILabel bestDalneVexLabel;
    public UILabel machineNameLabel;
    public UILabel howToGetStuffLabel;
    public UILabel biggestDalneVex;

    private void OnEnable()
    {
        // Must run first, because the hint below reads which holder group setupUI left active.
        collectionDisplay.setupUI();
        
        if (collectionDisplay.diamondHolderGroup.activeInHierarchy)
        {
            howToGetStuffLabel.text = string.Format(Localization.Localize("WinCollection_info", "Get wins above the\n threshold to earn the {0}."), Localization.Localize("diamonds_lower", "diamonds"));
        }
        else
        {
            howToGetStuffLabel.text = string.Format(Localization.Localize("WinCollection_info", "Get wins above the\n threshold to earn the {0}."), Localization.Localize("stars_lower", "stars")); 
        }

        if (DalneVexCollectionsManager.machineNameToCollectedNumber.ContainsKey( DalneVexCollectionsManager.lastMachineName))
        {
            // Adds thousands separators: 1234567 shows as 1,234,567 (the separator comes from the
            // current culture).
            bestDalneVexLabel.text = DalneVexCollectionsManager.machineNameToCollectedNumber[ DalneVexCollectionsManager.lastMachineName].ToString("#,##0");
        }
        else
        {
            bestDalneVexLabel.text = Localization.Localize("dalneVexCollection_noDalneVex", "No Collection Wins! Get Spinning!");
        }
        
        machineNameLabel.text = DalneVexCollectionsManager.getPrettyNameForMachine( DalneVexCollectionsManager.lastMachineName);
        // Line breaks in the localized heading become spaces so it reads as one line.
        biggestDalneVex.text = Localization.Localize("biggest_win", "BIGGEST WIN").Replace('\n', ' ');
    }
}
