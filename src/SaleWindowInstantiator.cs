/*
 * Loads the SaleWindowManager prefab from Resources once per run, one second after the
 * OnMachinesCreated notification, and keeps that instance across scenes. Update polls the async
 * request and creates the instance when the load is done.
 */
using UnityEngine;
using System.Collections;

public class SaleWindowInstantiator : MonoBehaviour
{	
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMachinesCreated");
		DontDestroyOnLoad(gameObject);
	}
	
	private void OnMachinesCreated()
	{
		// The loaded flag is static, so any instantiator notified after the prefab exists destroys
		// itself.
		if (loaded)
		{
			Destroy(gameObject);
			return;
		}
		
		StartCoroutine(LoadAsync());
	}
	
	private IEnumerator LoadAsync()
	{
		yield return new WaitForSeconds(1);
		request = Resources.LoadAsync("prefabs/SaleWindowManager");
		
		state = 1;
	}
	
	private int state = 0;
	private ResourceRequest request;
	private static bool loaded = false;
	
	void Update()
	{
		if (state == 0)
		{
			// We are idle
			return;
		}
		
		if (!loaded)
		{
			// Waiting to finish load
			if (request.isDone)
			{
				loaded = true;
				state = 0;
				var obj = Instantiate(request.asset) as GameObject;
				obj.name = "SaleWindowManager (Instanced)";
				DontDestroyOnLoad(obj);
			}
		}
	}
}
