/*
 * One tournament in the tournament lobby: its name, prize pool, number of players and time left,
 * and a launch button per machine of the tournament. A launch button starts that machine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TournamentGamePanel : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel prizeLabel;
	public UILabel playersLabel;
	public UILabel timeLabel;
	public LaunchTournamentButton launchButtonPrefab;
	public UIGrid machineGrid;

	/// <summary>
	/// The end time is stored before UpdateTimeLabel runs in SetUpPanel, so the first label already
	/// counts down to the new tournament.
	/// </summary>
	private DateTime timeEnd;
	/// <summary>
	/// These buttons are pooled across SetUpPanel calls. They are only ever added, never destroyed;
	/// buttons beyond the current machine count are deactivated instead.
	/// </summary>
	private List<LaunchTournamentButton> launchButtons = new List<LaunchTournamentButton>();

	public void SetUpPanel(string tournamentName, decimal prize, int totalPlayers, DateTime timeEnd, List<string> machines)
	{
		this.timeEnd = timeEnd;

		if (nameLabel != null)
		{
			nameLabel.text = Localization.Localize(tournamentName, tournamentName);
		}
		if (prizeLabel != null)
		{
			prizeLabel.text = prize.ToString(Game.numberFormatInt);
		}
		if (playersLabel != null)
		{
			playersLabel.text = totalPlayers.ToString();
		}
		UpdateTimeLabel();

		// This grows the pool to the machine count. With 2 buttons and 4 machines, 2 are added.
		// With 5 buttons and 3 machines, none are added and the loop below hides the last 2.
		while (launchButtons.Count < machines.Count)
		{
			GameObject go = NGUITools.AddChild(machineGrid.gameObject, launchButtonPrefab.gameObject);
			launchButtons.Add(go.GetComponent<LaunchTournamentButton>());
		}
		for (int i = 0; i < launchButtons.Count; i++)
		{
			bool used = i < machines.Count;
			NGUITools.SetActive(launchButtons[i].gameObject, used);
			if (used)
			{
				launchButtons[i].name = machines[i];
				launchButtons[i].init(this, i);
				launchButtons[i].setLevel(machines[i]);
			}
		}
		// The grid is laid out again because buttons may have been added or hidden above.
		machineGrid.Reposition();
	}

	private void Update()
	{
		UpdateTimeLabel();
	}

	private void UpdateTimeLabel()
	{
		if (timeLabel == null)
		{
			return;
		}
		// A negative remainder is clamped to zero, so the label stops at zero after the end.
		// Minutes come from TotalMinutes and so run past 59: 1 h 5 min 30 s shows as 65 and 30.
		TimeSpan left = timeEnd - DateTime.Now;
		if (left < TimeSpan.Zero)
		{
			left = TimeSpan.Zero;
		}
		timeLabel.text = string.Format(GlobalTournamentStatsUI.timeFormat, (int)left.TotalMinutes, left.Seconds);
	}

	public void LaunchMachine(string machineName)
	{
		MachineStateManager.LaunchBYOCMachine(machineName);
	}
}
