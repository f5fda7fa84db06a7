using UnityEngine;

public class DragPanelScrollArrows : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;
    public Camera cam;
    public GameObject leftButton;
    public GameObject rightButton;
    public UITweener left;
    public UITweener right;
    public GameObject firstItem;
    public GameObject lastItem;

    private bool showingLeft = true;
    private bool showingRight = true;
    private int screenWidth;

    public int scrollAmount = 500;
    public float momentumAmount = 64f;

    public float startingXOffset = 0;

    public UICenterOnChild centerOnChild;

    public void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnMachinesCreated");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
        
        // Bug on iOS: In OnSetMachine, Screen.width = 480 the first time you play the game, but 960 the second time.
        // This forces that line to wait until Awake to be established. 
        // The rest of actions are done after the machines are created.
        screenWidth = Screen.width;
    }

    private void OnEnable()
    {
        screenWidth = Screen.width;
    }

    public void OnMachinesCreated()
    {
        Init ();	
    }

	public void Init(){
        Transform tTransform = transform;
		
		if (centerOnChild) {
			tTransform = centerOnChild.transform;
		}
		
        if (tTransform.childCount > 0)
        {
            firstItem = tTransform.GetChild(0).gameObject;
            lastItem = tTransform.GetChild(tTransform.childCount - 1).gameObject;
        }
        else
        {
            Debug.LogError("CS:: Having trouble finding children for drag panel scroll arrows.");
        }

        showLeft(false);
        showRight(true);

        if (centerOnChild) centerOnChild.Recenter();
	}
	
    public void Update()
    {
		Vector3 firstItemPosition = new Vector3();
		Vector3 lastItemPosition = new Vector3();
		
		if (firstItem)
		{
			Vector3 halfScale = new Vector3( firstItem.transform.lossyScale.x, 0, 0 );
			firstItemPosition = cam.WorldToScreenPoint(firstItem.transform.position - halfScale/2);
			
			lastItemPosition = cam.WorldToScreenPoint(lastItem.transform.position + halfScale/2);
		}


        if (firstItemPosition.x <= 0)
        {
            showLeft(true);
        }
        else
        {
            showLeft(false);
        }

        if (lastItemPosition.x >= Screen.width)
        {
            showRight(true);
        }
        else
        {
            showRight(false);
        }
    
        // Bug on iOS: In OnSetMachine, Screen.width = 480 the first time you play the game, but 960 the second time.
        // This forces that line to wait until Awake to be established.
        // On aspect change, we need to set Screen.width as screenWidth again to prevent the false first-time glitch with a bad Screen.width.
        if(screenWidth != Screen.width)
        {
            screenWidth = Screen.width;
            onChangeAspect();
        }
    
    }

    public void showLeft(bool state)
    {
        if (showingLeft != state)
        {
            showingLeft = state;
            if (left)
            {
                left.Play(state);
            }
        }
    }

    public void showRight(bool state)
    {
        if (showingRight != state)
        {
            showingRight = state;
            if (right)
            {
                right.Play(state);
            }
        }
    }
    
    public void HideArrows(){
        if ( leftButton){
                NGUITools.SetActive(leftButton, false);
        }
        
        if ( rightButton){
                NGUITools.SetActive(rightButton, false);
        }
    }

    public void ScrollLeft()
    {
        float dis = GetNearest(draggablePanel.transform.localPosition.x + scrollAmount, scrollAmount) + startingXOffset;

        SpringPanel.Begin(draggablePanel.gameObject,
            new Vector3(dis, draggablePanel.transform.localPosition.y, 0f),
                momentumAmount);
    }

    public void ScrollRight()
    {
        float dis = GetNearest(draggablePanel.transform.localPosition.x - scrollAmount, scrollAmount) + startingXOffset;

        SpringPanel.Begin(draggablePanel.gameObject,
            new Vector3(dis, draggablePanel.transform.localPosition.y, 0f),
                momentumAmount);
    }

    public float GetNearest(float num, float nearest)
    {
        float amountToSubtract = num % nearest;
        return (num - amountToSubtract);
    }

    //controlled by a notification
    void OnLevelLoadingSoon()
    {
        HideArrows ();
    }

    void onChangeAspect()
    {
        if (!centerOnChild) return;
        UICenterOnTarget tTarget = centerOnChild.gameObject.GetComponent<UICenterOnTarget> ();
        if (centerOnChild.transform.childCount/2 > 0) {
            tTarget.RecenterOnGameObject(centerOnChild.transform.GetChild(centerOnChild.transform.childCount / 2).gameObject);
        }
    }

}
