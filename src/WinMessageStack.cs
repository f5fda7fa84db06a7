using UnityEngine;
using System.Linq;

[RequireComponent(typeof(UITable))]
public class WinMessageStack : MonoBehaviour
{
	private const int WIN_MSG_POOL_COUNT = 4;
	
	public WinMessage winMessagePrefab;
	
	private UITable table; 
	private WinMessage[] winMessages;
	private int winMessageCount;	// messages ever created, used to order messages
	
	void Awake()
	{
		table = gameObject.GetComponent<UITable>();
		
		// clean out any preplaced message objects
		transform.DestroyChildren();
		
		if (winMessagePrefab == null)
		{
			NGUITools.SetActive(gameObject, false);
			return;
		}

		// create message objects from prefab
		winMessages = new WinMessage[WIN_MSG_POOL_COUNT];
		for (int i = 0; i < winMessages.Length; i++)
		{
			GameObject obj = NGUITools.AddChild(table.gameObject, winMessagePrefab.gameObject);
			
			// ADDCHILD stupidly resets localScale to oneVector, override that
			obj.transform.localScale = winMessagePrefab.transform.localScale;
			winMessages[i] = obj.GetComponent<WinMessage>();
		}
	}
	
	void Start()
	{
		// disable until we actually need one
		for (int i = 0; i < winMessages.Length; i++)
		{
			NGUITools.SetActive(winMessages[i].gameObject, false);			
		}
	}

	public void AddWinMessage(string msg)
	{
		// probably not awake yet
		if (winMessages == null)
		{
			return;
		}
		
		for (int i = 0; i < winMessages.Length; i++)
		{
			if (!winMessages[i].gameObject.activeInHierarchy)
			{
				// free one found, activate and tell it to show us!
				NGUITools.SetActive(winMessages[i].gameObject, true);
				winMessages[i].ShowMessage(msg);

				// give this guy a name
				winMessages[i].name = "winMessage " + winMessageCount++.ToString("00000000000000");

				// tell the table to move everybody down now that we're enabled
				Reposition();
				return;
			}
		}
		Debug.Log("Not enough win messages in stack TODO: implement smarter management here (replace oldest message)");
	}
	
	public void Reposition()
	{
		table.Reposition();
	}
}
