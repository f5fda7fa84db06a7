using UnityEngine;

public class ChoiceCarousel : MonoBehaviour
{
	/// <summary>
	/// this int matches the int on the server, the server will say where to stop this reel.
	/// </summary>
	public int stopPosition;
	public GameObject[] items;
	
	public float radius = 2.5f;			// distance which to push the sides away from each other
	public float itemScale = 5f;
	public float scrollSpinTime = .7f;
	public float swipeSpinTime = .05f;
	
	public GoEaseType spinTweenType = GoEaseType.QuadInOut;
	public int scrollNumberOfItems = 3;
	public int swipeNumberOfItems = 2;
	
	public float swipeMinimum = 2f;
	public Vector3 axis = new Vector3(1f, 0, 0);			// horizontal
	public Vector3 axis2 = new Vector3(0, 0, 1);			// vertical, if either of these are 0, only one axis of movement is possible.
	public Vector3 axisRotate = new Vector3(0, 1, 0);		// use this to rotate around vertical axis.
	public GameObject itemPrefab;
	public Transform itemRoot;
	
	[System.NonSerialized]
	public bool spinning = false;
	
	// Variables for Positioning
	private float stops;
	private float stopAngleIncrement;
	private float angle;
	private float nextStopAngle;
	private float minStrength = 6;
	private float maxStrength = 16;
	
	public void Start ()
	{
		stops = items.Length;
		if (stops < 1f)
		{
			Debug.LogError("stopValues not set on reel");
		}
		stopAngleIncrement = 360f/stops;
		CreateItems();
	}
	
	public void Update ()
	{
	}
	
	public void CreateItems()
	{
		stops = items.Length;
		if (stops < 1f)
		{
			Debug.LogError("symbols not set on reel");
		}
		stopAngleIncrement = 360f/stops;
		
		for (int i = 0; i < stops; i++)
		{
			Debug.LogError("FIX FIX FIX, needs conversion to C#.... or does it?");
		}	
	} 
	
	public void ReplaceItem(int stopNumber, GameObject newItem, int itemValue)
	{ 
		int	i = stopNumber;
		
		if ( items != null && items[i] != null )
		{
			NGUITools.Destroy(items[i]);
		}
		items[i] = newItem;
		items[i] = NGUITools.AddChild(itemRoot.gameObject, itemPrefab);
		items[i].transform.localRotation = Quaternion.Euler(-axis.x * (stopAngleIncrement * i), -axis.y * (stopAngleIncrement * i), -axis.z * (stopAngleIncrement * i));
		items[i].transform.Translate(-radius * axis2.x, -radius * axis2.y, -radius * axis2.z);
		items[i].name = "s" + i;
		ItemNumberChoice n = items[i].GetComponent(typeof(ItemNumberChoice)) as ItemNumberChoice;
		int k = i;
		while (k >= 10)
		{
			k = k - 10;
		}
		if (!n)
		{
			Debug.LogError("no item choice on " + items[k].gameObject + " " + k);
		}
		n.SetNumber(itemValue);
	} // ReplaceItem()
	
	//Spin the reel
	public void ScrollRight()
	{
		Scroll(scrollNumberOfItems, scrollSpinTime);
	}
	
	//Spin the reel
	public void ScrollLeft()
	{
		Scroll(-scrollNumberOfItems, scrollSpinTime);	
	}
	
	//Spin the reel
	public void SwipeRight(float strength)
	{		
		if (strength < minStrength)
		{
			strength = 1f;
		}
		else
		{
			strength = Mathf.Min(strength - minStrength, maxStrength);
		}
		Scroll(swipeNumberOfItems * strength, swipeSpinTime * strength);
	}
	
	//Spin the reel
	public void SwipeLeft(float strength)
	{
		if (strength < minStrength)
		{
			strength = 1f;
		}
		else
		{
			strength = Mathf.Min(strength - minStrength, maxStrength);
		}
		Scroll(-swipeNumberOfItems * strength, swipeSpinTime * strength);
	}
	
	public void Scroll(float spinDirection, float spinTime)
	{
		nextStopAngle += stopAngleIncrement * spinDirection;
		float angle = stopAngleIncrement * spinDirection;
		Quaternion rot = Quaternion.Euler (angle*axis.x, angle*axis.y, angle*axis.z);
		GoTweenConfig tc = new GoTweenConfig()
			.localRotation(rot, true)	// Sets the tween as additive. 
			.setEaseType(spinTweenType)
			.onComplete(delegate(AbstractGoTween t) 
			{
			});
		
		Go.to(itemRoot, spinTime, tc);
	}
}
