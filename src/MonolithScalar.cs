/*
 * Scales this object evenly so it keeps the same size relative to the NGUI root's manual height.
 * Separate reference heights are used for landscape and portrait layouts. It rescales on
 * layout-change events while playing, and whenever manualHeight changes, which also works in edit
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MonolithScalar : MonoBehaviour 
	{
	public float height = 1080;
	public float heightPortrait = 1920;
	public bool refreshNow;
	UIRoot root;
	float cachedManualHeight;
	
	void Start()
		{
			root = NGUITools.GetRoot(this.gameObject).GetComponent<UIRoot>();
			
			// The listener is added only in play mode, so in the editor rescaling depends on the
			// Update polling.
			if(Application.isPlaying) this.gameObject.AddEventListener( "RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged, 1);
			
			HandleOnLayoutChanged(null);
		}

	void OnDestroy(){
		if(UISavedLayoutsManager.Instance && UISavedLayoutsManager.Instance.gameObject){
			this.gameObject.RemoveEventListener( "RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
		}
	}

	void Update()
		{
			if(cachedManualHeight != root.manualHeight)
				{
					HandleOnLayoutChanged(null);
					cachedManualHeight = root.manualHeight;
				}
				
			// refreshNow works as a one-shot inspector toggle: it rescales once and then resets
			// itself.
			if(refreshNow)
				{
					refreshNow = false;
					HandleOnLayoutChanged(null);
				}
		}
	
	
	public void HandleOnLayoutChanged(IEventObject obj)
		{
			// For example, a manualHeight of 720 in landscape with height 1080 gives a scale of
			// about 0.667.
			float localScale = (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape) ? root.manualHeight / height : root.manualHeight / heightPortrait;
			this.transform.localScale = new Vector3(localScale,localScale,localScale);
		}
		
		
	}
