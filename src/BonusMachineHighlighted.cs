/*
 * Picks one random level name from LevelManager on enable, moves rootToMove onto that machine's
 * icon in BonusMachinesManager and sets the logo sprite to it. Positioning needs a MachineLeveling
 * instance, and the callback passed to InstantiatorManager reruns the search when it fires.
 */
using UnityEngine;


public class BonusMachineHighlighted : MonoBehaviour
{
	public SetUISpriteToMachineLogo machineLogoSprite;
	public BonusMachinesManager bonusMachinesManager;
	public Transform rootToMove;
	private LevelManager levelManager;
	
	MachineLeveling machineLevelingInstance;
	private string randomMachineName;

	void OnEnable()
	{
		levelManager = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		machineLevelingInstance = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, onMachineLeveling) as MachineLeveling;
		
		// Chosen once per enable, so later SetHighlightMachine calls target the same machine.
		randomMachineName = levelManager.levels[Random.Range(0, levelManager.levels.Length)].levelName;
		
		SetHighlightMachine();		
	}

	void onMachineLeveling(Component comp)
	{
		machineLevelingInstance = comp as MachineLeveling;
		SetHighlightMachine();
	}
		
	void SetHighlightMachine()
	{
		levelManager = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		MachineLeveling ml = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, null) as MachineLeveling;
		
		if (levelManager && ml != null)
		{
			bool foundMachine = false;
			for (int l = 0; l < levelManager.levels.Length; l++)
			{
				Debug.Log("Searching " + levelManager.levels[l].levelName);
				if(levelManager.levels[l].levelName == randomMachineName)
				{
					Vector3 machinePosition = Vector3.zero;
					// Level index l also indexes the manager's sprite and texture arrays, so they
					// must follow LevelManager order; if neither entry is present, the root moves
					// to the world origin.
					if(bonusMachinesManager.machinesSprite[l])
					{
						machinePosition = bonusMachinesManager.machinesSprite[l].transform.parent.position;
					}
					else if(bonusMachinesManager.machinesTexture[l])
					{
						machinePosition = bonusMachinesManager.machinesTexture[l].transform.parent.position;
					}
					
					rootToMove.transform.position = machinePosition;
					foundMachine = true;
					break;
				}
			}
			
			if (!foundMachine)
			{
				Debug.LogError("Did not find machine " + randomMachineName + " in LevelManager");
			}
			else
			{
				machineLogoSprite.SetLogoToMachine(randomMachineName);
			}				
		}		
	}		
}
