using UnityEngine;

public class MapHandler : MonoBehaviour
{
	private static MapHandler instance	= null;
	private	MapOpener mapOpener;
	
	public int windowPriority = 11;
	
	public static MapHandler Instance {
		get	{
			if(instance == null)
				instance = (MapHandler) FindObjectOfType(typeof(MapHandler));
			return instance;
		}
	}

	/// <summary>
	/// This object must be set by the Map being started.  The mapManager starts the background story/events that occur
	/// </summary>
	public MapManager mapManager { get; set; }
	
	void Start()
	{
		if (MapRoot.Instance == null)
		{
			Debug.LogError("Did not find or create the MapFairyTale"); 
		}

		if (MapRoot.Instance != null && MapRoot.Instance.uiMapRoot != null)
		{
			mapManager = MapRoot.Instance.uiMapRoot.GetComponent<MapManager>();
		}

		mapOpener	= ConnectionlessPopupManager.GetWindow<MapOpener>();
	}
	
	public void QueueShowMap()
	{
		if (mapManager != null)
		{
			ConnectionlessPopupManager.EnableWindow<MapOpener>(OtherWindowsManager.WindowAttributes.DefaultPriorityIndex - windowPriority, true);
		}
		else
		{
			Debug.LogError("Did not find or create the MapFairyTale");
		}
	}
	
	public void OnFinshedCloseMap()
	{
		NGUITools.SetActive(mapOpener.gameObject, false);
	}
	
	/// <summary>
	/// Actually opens the map. This should be called delayed after the queueshowmap.
	/// </summary>
	public void OpenMap()
	{
		mapManager.moveChar = true;
		mapManager.autoTurnOffMap = true;
		mapManager.MapManagerTurnOn();
	}
	
	public void OpenMapNormal()
	{
		mapManager.moveChar = false;
		mapManager.autoTurnOffMap = true;
		mapManager.MapManagerTurnOn();
	}
}
