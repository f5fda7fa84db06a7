using UnityEngine;

/// <summary>
/// Keeps the widget at a fixed place on the screen of the UI camera,
/// optionally only for the games listed in gamesAllowed.
/// </summary>
[ExecuteInEditMode]
public class AnchorToCamera : MonoBehaviour
{
	public bool conditionalAnchor;
	bool canAnchor;
	
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }
	
	public GlobalGameNames.GameNames[] gamesAllowed = new GlobalGameNames.GameNames[0];

    /// <summary>
    /// What part of the screen to anchor the widget to.
    /// </summary>

    public Side side = Side.Center;

    public Camera _uiCamera = null;

    /// <summary>
    /// Whether the values will be adjusted by half a pixel for better visuals
    /// on non power of 2 screen resolutions.
    /// </summary>
	
    public bool halfPixelOffset = true;

    /// <summary>
    /// Whether the final value will be rounded to the nearest pixel.
    /// </summary>
	
	[Tooltip("Round transform values. Defaulted to false for velvaVia.")]
    public bool pixelPerfect = false;

    /// <summary>
    /// Set this to 'true' if you want this script to execute only once.
    /// Useful for one-time anchoring, such as windows, popups and other UI items that are anchored
    /// onto a camera that is not moving relative to the UI but mostly stationary.
    /// </summary>
	
	public bool runOnlyOnce = false;
	
	private Transform mTrans;
    private Animation mAnim;
    private Rect mRect = new Rect();
    private UIRoot mRoot;
    private bool mNeedsHalfPixelOffset;
	
    /// <summary>
    /// The camera used to draw widgets anchored by this script.
    /// </summary>
    public Camera uiCamera
    {
        get { 
			if(_uiCamera == null)
			{
				_uiCamera =  NGUITools.FindCameraForLayer(gameObject.layer);
			}
			return _uiCamera; 
		}
    }
	
    /// <summary>
    /// Offset in pixels added to the anchor point.
    /// </summary>
    public Vector2 relativeOffset = Vector2.zero;

    /// <summary>
    /// Cache the transform and animation.
    /// </summary>

    void Awake()
	{
        mTrans = transform;
        mAnim = animation;

        mRect = new Rect();
    }

    /// <summary>
    /// Set the initial state.
    /// </summary>

	void Start()
	{
		if (conditionalAnchor)
		{
			canAnchor = ContainsGame();
		}
		
        mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
        mNeedsHalfPixelOffset = (Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.XBOX360 ||
            Application.platform == RuntimePlatform.WindowsWebPlayer ||
            Application.platform == RuntimePlatform.WindowsEditor);
		if (mNeedsHalfPixelOffset) {
			mNeedsHalfPixelOffset = SystemInfo.graphicsShaderLevel < 40;
		}
		
		LateUpdate();
	}

    /// <summary>
    /// Perform the positioning.
    /// </summary>

    void LateUpdate()
	{     
		if (conditionalAnchor && canAnchor == false)
		{
			mTrans.localPosition = Vector3.zero;
			return;
		}
		
        if (mAnim != null && mAnim.enabled && mAnim.isPlaying) return;

        mRect = uiCamera.pixelRect;

        float cx = (mRect.xMin + mRect.xMax) * 0.5f;
        float cy = (mRect.yMin + mRect.yMax) * 0.5f;

		Vector3 v = new Vector3(cx, cy, 0f);
		
		if (side != Side.Center)
		{
			if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight)
			{
				v.x = mRect.xMax;
			}
			else if (side == Side.Top || side == Side.Center || side == Side.Bottom)
			{
				v.x = cx;
			}
			else
			{
				v.x = mRect.xMin;
			}

			if (side == Side.Top || side == Side.TopRight || side == Side.TopLeft)
			{
				v.y = mRect.yMax;
			}
			else if (side == Side.Left || side == Side.Center || side == Side.Right)
			{
				v.y = cy;
			}
			else
			{
				v.y = mRect.yMin;
			}
        }

        float width = mRect.width;
		float height = mRect.height;

        v.x += relativeOffset.x;
        v.y += relativeOffset.y;

        if (uiCamera.orthographic)
		{
			if (pixelPerfect)
			{
				v.x = Mathf.Round(v.x);
				v.y = Mathf.Round(v.y);
			}

            if (halfPixelOffset && mNeedsHalfPixelOffset)
			{
				v.x -= 0.5f;
				v.y += 0.5f;
			}
        }

        v.z = uiCamera.WorldToScreenPoint(mTrans.position).z;
        v = uiCamera.ScreenToWorldPoint(v);

        if (mTrans.position != v) mTrans.position = v;

        if (runOnlyOnce && Application.isPlaying)
        {
            Destroy(this);
        }	
	}

	//-------------------------------------------
    private bool ContainsGame()
    {
        for (int i = 0; i < gamesAllowed.Length; i++)
        {
            if (gamesAllowed[i] == SlotsApp.getGame())
            {
                return true;
            }
        }

        return false;
    }
}
