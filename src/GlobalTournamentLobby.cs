/*
 * Builds the tournament lobby. On enable it asks the manager for rapid updates, waits one second,
 * then rebuilds one panel per listed tournament and shows the count of finished tournaments to
 * claim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GlobalTournamentLobby : MonoBehaviour 
{
	[SerializeField]
	public TournamentGamePanel tournamentPrefab;
	public UIGrid grid;
	public UILabel claimAmount;
	
	private List<TournamentGamePanel> tournamentPanelList = new List<TournamentGamePanel>();

	private void OnEnable()
	{
		BYOCTournamentManager.Instance.UpdateTournamentsRapidly = true;
		StartCoroutine(WaitForUpdateAndRefresh());		
	}

	private IEnumerator WaitForUpdateAndRefresh()
	{
		yield return new WaitForSeconds(1.0f);
		Refresh ();
		SetClaimLabel();
	}

	private TournamentGamePanel CreatePanel()
	{
		TournamentGamePanel panel = NGUITools.AddChild(grid.gameObject, tournamentPrefab.gameObject).GetComponent<TournamentGamePanel>();
		return panel;
	}
	
	private void Refresh()
	{
		List<BYOCTournament> tournamentList = BYOCTournamentManager.Instance.getTournamentList();
		// The panel count is matched to the list first: a positive diff appends new panels and a
		// negative one destroys from the front. For example, 2 tournaments and 3 panels destroys
		// panel 0.
		int diff = tournamentList.Count - tournamentPanelList.Count;
		
		for (int i = 0; i < Mathf.Abs(diff); i++) 
		{
			if(diff > 0)
			{// Add
				tournamentPanelList.Add(CreatePanel());
			}
			else
			{// Remove
				NGUITools.Destroy(tournamentPanelList[0].gameObject);
				tournamentPanelList.RemoveAt(0);
			}
		}
				
		// Panels are filled by index, so panel i shows tournament i.
		for (int i = 0; i < tournamentPanelList.Count; ++i)
		{
			tournamentPanelList[i].SetUpPanel(tournamentList[i].name, tournamentList[i].prize, tournamentList[i].totalPlayers, tournamentList[i].timeEnd, tournamentList[i].machineList);
		}
		
		grid.Reposition(false);
	}

	private void SetClaimLabel()
	{
		claimAmount.text = BYOCTournamentManager.Instance.getFinishedTourneys().Count.ToString();
	}
}
