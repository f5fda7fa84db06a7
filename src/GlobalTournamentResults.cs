/*
 * Lists finished tournaments as claim panels. Each enable shows the stat view, resizes the panel
 * list to the finished list and fills each panel with one tournament.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GlobalTournamentResults : MonoSingleton<GlobalTournamentResults>
{

	[SerializeField]
	public TournamentClaimPanel tournamentPrefab;
    public UIGrid grid;

	[SerializeField]
	private StatViewReplicator statViewReplicator;
	
	private List<TournamentClaimPanel> tournamentClaimList = new List<TournamentClaimPanel>();
	
	private void OnEnable()
	{
		statViewReplicator.SetStatViewActive(true, false);		
		Refresh();		
	}
	
	private TournamentClaimPanel CreatePanel()
	{
		TournamentClaimPanel panel = NGUITools.AddChild(grid.gameObject, tournamentPrefab.gameObject).GetComponent<TournamentClaimPanel>();
		return panel;
	}

    private void Refresh()
    {
        List<BYOCTournament> finishedList = BYOCTournamentManager.Instance.getFinishedTourneys();
        // Destroyed panels compare equal to null in Unity, so they are dropped before counting.
        tournamentClaimList.RemoveAll(panel => panel == null);

        while (finishedList.Count > tournamentClaimList.Count)
		{
            tournamentClaimList.Add(CreatePanel());
		}

        // Surplus panels are destroyed from the front, before the index-by-index setup below.
        while (tournamentClaimList.Count > finishedList.Count)
		{
            NGUITools.Destroy(tournamentClaimList[0].gameObject);
            tournamentClaimList.RemoveAt(0);
		}

        for (int i = 0; i < tournamentClaimList.Count && i < finishedList.Count; ++i)
        {
            tournamentClaimList[i].SetUpPrize(finishedList[i]);
        }

        grid.Reposition(false);
	}

	public void RepositionGrid()
	{
		grid.Reposition(false);
	}
	/// <summary>
	/// Invoke finds RepositionGrid by name, so renaming that method breaks this delay.
	/// </summary>
	public void yieldRepositionGrid(float time)
	{
		Invoke("RepositionGrid", time);
	}

}
