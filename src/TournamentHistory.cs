/*
 * Builds the tournament history list from SlotsApp.Data.tournamentHistory each time the panel is
 * enabled. OnEnable takes the entry count, and DisplayHistory rebuilds all HistoryPlate children
 * only when that count differs from the plates already shown. Each entry's dictionary values are
 * converted before CreateItem instantiates a plate under the grid and fills it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class TournamentHistory : MonoBehaviour
{
    private const string NAME_KEY = "name";
    private const string DATE_KEY = "date";
    private const string RANK_KEY = "rank";
    private const string PAYOUT_KEY = "payout";
    private const string EXP_KEY = "exp";

    public GameObject historyPrefab;
    public UIGrid grid;
    private int displayCount;
    private List<HistoryPlate> historyList = new List<HistoryPlate>();

    void OnEnable()
    {
        if (SlotsApp.Data != null && SlotsApp.Data.tournamentHistory != null)
        {
            this.displayCount = SlotsApp.Data.tournamentHistory.Count;
            this.DisplayHistory();
        }
    }

    /// <summary>
    /// Shows the history of the recent tournments.
    /// </summary>
    public void DisplayHistory()
    {
        Debug.Log("history = " + displayCount);
        
        // A matching count skips the rebuild, even if the contents of the entries changed.
        if (historyList.Count != displayCount)
        {
            // clear existing visuals
            this.ClearHistoryObjects();
            // create new visuals
            for (int i = 0; i < displayCount; i++)
            {
                var dictionary = SlotsApp.Data.tournamentHistory[i];
                foreach ( var key in dictionary.Keys )
                {
                    Debug.LogWarning( "<key,value> : " + key + ", " + dictionary[key] + " ...value type of " + dictionary[key].GetType() );
                }

                string tournamentName = (string)dictionary[NAME_KEY];
                // These direct casts need the stored values to be exactly DateTime and int,
                // otherwise InvalidCastException is thrown.
                DateTime date = (DateTime)dictionary[DATE_KEY];
                string dateFormat = date.ToString("MM/dd/yy");
                int rank = (int)dictionary[RANK_KEY];
                string exp = dictionary[EXP_KEY].ToString();
                string payout = dictionary[PAYOUT_KEY].ToString();

				// Experience and payout go through ToString and are parsed back, so any numeric
				// stored type works. The payout is truncated to int, so 1250.75 becomes 1250.
				decimal newExp = decimal.Parse(exp);
				double newPayout = double.Parse(payout,NumberStyles.AllowDecimalPoint);

                // create new visual
                this.CreateItem(tournamentName, dateFormat, rank, (int)newPayout, newExp);
            }

            this.grid.Reposition(false);
        }
    }

    private void CreateItem(string tournamentName, string date, int rank, int payout, decimal exp)
    {
        GameObject tempHolder = NGUITools.AddChild(this.grid.gameObject, this.historyPrefab);
        // Objects are named by their formatted date, so entries from the same day share a name.
        tempHolder.name = date + "_history";
        HistoryPlate plate = tempHolder.GetComponent<HistoryPlate>();
        this.historyList.Add(plate);
        plate.SetInfo(tournamentName, date, rank, payout, exp);
    }

    private void ClearHistoryObjects()
    {
        if (historyList.Count > 0)
        {
            for (int i = 0; i < historyList.Count; i++)
            {
                var holder = historyList[i].gameObject;
                NGUITools.Destroy(holder);
            }
            historyList.Clear();
        }
    }
}
