/*
 * A plain data record pairing a player name with a contribution and a group number, all set by the
 * constructor and publicly writable.
 */
using UnityEngine;

public class Commendation
{
	#region Variables
	
	#endregion
	
	public string playerName;
	public int contribution;
	public int groupNum;
	
	#region Properties
	
	#endregion
	
	#region Methods
	
	public Commendation(string playerName, int contribution, int groupNum)
	{
		this.playerName = playerName;
		this.contribution = contribution;
		this.groupNum = groupNum;
	}
	#endregion
}
