/*
 * Lays out this object's children outward from x 0, alternating sides. When hideInactive is set,
 * only active children are used. Children go either on one row or in rows of maxPerLine, stacked
 * downward by cellHeight. Setting repositionNow, in edit mode too, runs a layout on the next
 * Update.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UICenterableGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public int maxPerLine;
	public bool repositionNow = false;
	
	private List<GameObject> children = new List<GameObject>();
	private bool mStarted = false;
	private int startingPoint = 0;
	private int yPos = 0;
	
	void Start () { mStarted = true; Reposition(); }
	void Update () { if (repositionNow) { repositionNow = false; Reposition(); } }
	
	public void Reposition ()
	{
		GrabObjects();
		
		// Before Start, children are gathered but the layout waits, deferred through
		// repositionNow.
		if (!mStarted)
		{ 
			repositionNow = true;
			return; 
		}
		
		startingPoint = 0;
		yPos = 0;
		
		if (maxPerLine > 0)
		{
			for (int i = 0; i < children.Count; i++)
			{
				// Each Create call places up to maxPerLine children from startingPoint and
				// advances yPos. So this loop makes one row per pass and stops once every child is
				// placed.
				if (startingPoint >= children.Count)
				{
					break;
				}
				
				Create(maxPerLine , yPos);	
			}
		}
		else
		{
			Create(children.Count, 0);
		}
	}
	
	
	
	void Create (int count, int y)
	{
		int c = 1;
		int low = 0;
		
		if (maxPerLine == 0)
		{
			// An even count uses half-cell steps: +w/2, -w/2, +3w/2, -3w/2, centering the row. An
			// odd count gives 0, -w, +w, -2w, +2w.
			if (count % 2 == 0)
			{ 
				low = 1;
				for (int i = 0; i < count; ++i)
				{
					Transform t = children[i].transform;
					c = (i % 2 == 0 ? 1 : -1);
					float z = t.localPosition.z;
					
					// this is done specifically for key length spawning
					t.localPosition = new Vector3( ((cellWidth / 2f) * low) * c, -cellHeight * y * c, z);
					
					if(c == -1)
					{
						low += 2;
					}
				}
			}
			else
			{ 
				for (int i = 0; i < count; ++i)
				{
					Transform t = children[i].transform;
					c = (i % 2 == 0 ? 1 : -1);
					float z = t.localPosition.z;
					t.localPosition = new Vector3( (cellWidth * low) * c, -cellHeight * y * c, z);
					
					if (i % 2 == 0) low++;
				}
			}
		}
		else
		{
			for (int i = 0; i < count; ++i)
			{
				if (startingPoint >= children.Count)
				{
					return;
				}
				
				Transform t = children[startingPoint].transform;
				float z = t.localPosition.z;
				
				c = (i % 2 == 0 ? 1 : -1);
				// Rows always use the odd pattern. For example, maxPerLine 2 puts each row at x 0
				// and x -cellWidth.
				t.localPosition = new Vector3( (cellWidth * low) * c, -cellHeight * y, z);
				if (i % 2 == 0) low++;
				
				startingPoint++;
			}
			
		
			yPos++;
		}
	}
	
	void GrabObjects ()
	{
		children.Clear();
		if (transform.childCount > 0)
		{
			for (int i = 0; i < transform.childCount; ++i)
			{
				Transform t = transform.GetChild(i);
				if (hideInactive)
				{ 
					// Children are indexed after filtering, so an inactive child leaves no gap.
					if(t.gameObject.activeSelf) children.Add(t.gameObject); 
					else continue;
				}
					
				else children.Add(transform.GetChild(i).gameObject);
			}
		}
	}
}
