/*
 * Places this object at a chosen anchor point of a reel while keeping its own z. Start resolves
 * the reel from a parent Reel, or from a parent ReelFXType's reelNumber index into ReelsManager's
 * reels. If neither works, it disables the component. Update anchors once or every frame,
 * depending on runOnce.
 */
using UnityEngine;

public class AnchorToReel : MonoBehaviour
{
    private Reel targetReel = null;
    public UIAnchor.Side anchorPoint;

    /// <summary>
    /// Setting this back to false makes the next Update anchor again even when runOnce is on.
    /// </summary>
    public bool ranAlready = false;
	
	[Tooltip("Allows you to anchor on other cameras and it will translate through screen space")]
	public CameraSpace anchorThroughCamera = AnchorToReel.CameraSpace.ReelsCamera;
	Camera _myCamera;
	Camera myCamera 
	{
		get 
		{ 
			if (_myCamera == null)
			{
				_myCamera = this.GetComponentInParent<Camera> ();
			}
			
			if (_myCamera == null)
			{
				Debug.LogError("myCamera is null", gameObject);
			}
			
			return _myCamera;
		}
	}
	
	[Tooltip("Run once on start or anchor every frame")]
	public bool runOnce = true;

    void Start()
    {
        if (!targetReel)
        {
            targetReel = this.transform.GetComponentInParent<Reel>();
        }

        if (!targetReel)
        {
            ReelFX.ReelFXType reelFxType = this.GetComponentInParent<ReelFX.ReelFXType>();

            if (reelFxType)
            {
                targetReel = MonoSingleton<ReelsManager>.Instance.reels[reelFxType.reelNumber];
            }
        }

        if (!targetReel)
        {
            Debug.LogError("AnchorToReelPosition: " + NGUITools.GetHierarchy(gameObject)
                           + " - Reel not found, needs to be a child of a Reel or targetReel must be set manually, through code.");
            enabled = false;
        }
    }


    void Update()
    {
		if (ranAlready == false || runOnce == false)
		{
	        Anchor();
			ranAlready = true;
		}
    }
    
	void Anchor()
	{
		Vector3 anchorPosition = targetReel.GetAnchorPoint(anchorPoint);
		
		if (anchorThroughCamera == CameraSpace.OtherCamera)
		{
			// The point is projected to screen pixels by the reels camera and then back into world
			// space by the camera found among this object's parents. This keeps the object
			// visually aligned with the reel even though the two cameras differ.
			Vector3 anchorPositionScreen = MonoSingleton<ReelsManager>.Instance.reelsCamera.WorldToScreenPoint(anchorPosition);
			anchorPosition = myCamera.ScreenToWorldPoint(anchorPositionScreen);
		}
		
        transform.position = new Vector3(anchorPosition.x, anchorPosition.y, transform.position.z);
	}
	
	public void SetTargetReel(int reelNumber)
	{
        targetReel = MonoSingleton<ReelsManager>.Instance.reels[reelNumber];
	}
	
	public enum CameraSpace
    {
		[EnumLabel("Reels Camera")]
		ReelsCamera,
		[EnumLabel("Other Camera")]
		OtherCamera,
    }
}
