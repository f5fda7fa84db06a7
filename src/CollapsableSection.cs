using UnityEngine;

/// <summary>
/// This is a single collapsable header section, to be placed in a grid and created by some group script for easier Instantiation and manipulation.
/// </summary>
/// 
[ExecuteInEditMode]
public class CollapsableSection : MonoBehaviour 
{
	public bool collapsed = true;
	public bool containsDragPanel = true;
	public TweenRotation toggleStateIndicator;
	public Transform toggleActive;
	public UITable contentsTable;
	public UnityEngine.Collider headerToggle;
	
	//Used to derive rotations
	private Vector3 rotationWhenOpen = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 rotationWhenClosed = new Vector3(180.0f, 0.0f, 0.0f);
	private float springStrength = 1.25f;		// for RecenterOnGameObject
	private bool halfOffset = true;				// for RecenterOnGameObject. Should be fixed with proper matrix calc, but this is a hack.
	
	bool lastCollapsed = false;
	bool awakeFinished = false;
	
    private UIDraggablePanel _draggablePanel;
	
	void Awake()
	{
	    collapsed = !toggleActive.gameObject.activeSelf; 
		lastCollapsed = collapsed;
		
		UIEventListener.Get(headerToggle.gameObject).onClick += OnToggle;
		awakeFinished = true;
	}
	
	public GameObject AddChildToContents(GameObject prefab)
	{
		GameObject child = NGUITools.AddChild(contentsTable.gameObject, prefab);
		return child;
	}
	
	public void ClearContent()
	{
		while (contentsTable.gameObject.transform.childCount > 0)
		{
			NGUITools.Destroy(contentsTable.gameObject.transform.GetChild(0).gameObject);
		}
	}
	
	private void OnToggle(GameObject sender)
	{
		collapsed = !collapsed;
		
		if (!collapsed)
		{
			RecenterOnGameObject(contentsTable.gameObject, true);
		}
		
	}
	
	private UIDraggablePanel draggablePanel
	{
        get
        {
            if (_draggablePanel == null)
            {
                _draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
                if (_draggablePanel == null)
                {
                    Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work", this);
                    enabled = false;
                    return null;
                }
            }
            return _draggablePanel;
        }
	}
	
	/// <summary>
	/// Recenters the on game object.
	/// This function can center an object that has not been rendered onscreen if it is part of the grid. ie, it calculates where the object will be based on the table settings.
	/// </summary>
	/// <param name='target'>
	/// Target. the gameobject you wish to center on.
	/// </param>
	public void RecenterOnGameObject(GameObject target, bool onlySpringDown = false)
	{	
		if (!containsDragPanel)
		{
			return;
		}
		
// From (UIDragPanelContents)
		float hack = -160f;	// pixels to adjust -- This is here because the table is positioned downwards a bit for the widths, which is messing the positions up. We need to subtract a full cell size. because 160 fits in these usage cases, we're using a hard value here. If the usage changes, change this value! better yet, correct the actual problem.
		Vector4 clip 		= draggablePanel.panel.clipRange;
		Transform myTrans 	= this.draggablePanel.panel.cachedTransform;
		Vector3 v 			= myTrans.localPosition;
		v.x += clip.x;
		v.y += clip.y;
		v 					= (halfOffset) ? myTrans.parent.TransformPoint(v) / 2.0f : myTrans.parent.TransformPoint(v);
		Vector3 b			= v - draggablePanel.currentMomentum * (draggablePanel.momentumAmount * 0.1f);
		draggablePanel.currentMomentum = Vector3.zero;
		float tolerance = float.MaxValue;
		
// From (UICenterOnChild) start
		Transform transform  = this.transform;
		if (target != null)
		{
			Vector3 localCenter = myTrans.InverseTransformPoint(target.transform.position);
			Vector3 b2 = myTrans.InverseTransformPoint(v);
			Vector3 other = localCenter - b2;
			if (draggablePanel.scale.x == 0f)
			{
				other.x = 0f;
			}
			if (draggablePanel.scale.y == 0f)
			{
				other.y = 0f;
			}
			if (draggablePanel.scale.z == 0f)
			{
				other.z = 0f;
			}
			if ( onlySpringDown &&  other.y > 80f )
			{
				return;
			}
			other = new Vector3(other.x, other.y + hack, other.z);
			SpringPanel.Begin(draggablePanel.gameObject, myTrans.localPosition - other, springStrength);
		}
// (UICenterOnChild) end;
	}
}
