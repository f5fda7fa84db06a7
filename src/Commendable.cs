/*
 * A plain data record for a player who can be commended: id, name, contribution and avatar id, all
 * set by the constructor and publicly writable.
 */
using UnityEngine;

public class Commendable
{
	#region Variables
	
	#endregion
	
	public string id;
	public string playerName;
	public int contribution;
	public int avatarID;
	
	#region Properties
	
	#endregion
	
	#region Methods
	
	public Commendable(string id, string playerName, int contribution, int avatarID)
	{	
		this.id = id;
		this.playerName = playerName;
		this.contribution = contribution;
		this.avatarID = avatarID;
	}
	#endregion
}
