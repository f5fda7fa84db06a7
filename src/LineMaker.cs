/*
 * Builds a Vectrosity 3D line through the world positions of a list of Transforms, scales its
 * width to screen height, and fades it in or out. Start computes the width, picks the transform
 * where the highlight dot begins, builds the line, then sets the object active according to
 * activeOnStart. Update rebuilds the width after a screen resize. LineActive fades through
 * TweenAlpha and IsVisible, and visibleRequest ensures only the latest fade-out deactivates the
 * object; InstantLineActive switches at once.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;

[ExecuteInEditMode]
public class LineMaker : MonoBehaviour 
{
	public bool		activeOnStart;

	public bool reDraw;
	public VectorLine myLine;
	public Material lineMaterial;
	public bool isTiledTexture;
	public float textureScale = 1f;
	LineType lineType;
	public Joins joins;

	public Transform[] points = new Transform[0];
	Vector3[] linePoints = new Vector3[0];

	public Color color = Color.green;
	public float thickness = 2.0f;

	public ParticleSystem lineDotHighlight;
	public float fadeDuration = 2f;
	public float alphaValue{get;set;}
	public bool useEndPoint;
	Transform lineStartingDot;
	bool isFadingOut;
	int visibleRequest;

	public int guiLayer = 16;
	int screenHeight;
	int screenWidth;
	Color mColor = Color.green;

	Vector3[] mLinePoints;
	int pointLength;
	LineType mLineType;
	Joins mJoins;
	Material mlineMaterial;
	float mWidth;
	float mThickness;

	/// <summary>
	/// Returns true as soon as a point's transform has moved from its cached position; it expects
	/// MakeLine to have set mLinePoints and points to be at least that long.
	/// </summary>
	bool isLineDifferent()
	{
		for (int i = 0; i < mLinePoints.Length; i++)
		{
			if(points[i].position != linePoints[i])
				return true;
		}

		return false;
	}

	/// <summary>
	/// Showing an inactive object starts it transparent and plays the dot; showing an already
	/// visible line returns unless it is fading out, where it reverses the fade; hiding an inactive
	/// object does nothing.
	/// </summary>
	public void LineActive(bool trueOrFalse)
	{
		if(trueOrFalse)
		{
			if(!gameObject.activeSelf)
			{
				UpdateAlpha(0);
				gameObject.SetActive(true);

				if(lineDotHighlight && gameObject.activeSelf && gameObject.activeInHierarchy)
				{
					StartCoroutine(moveLineDotParticle());
				}
			}
			else if(!isFadingOut)
			{
				return;
			}
		}
		else
		{
			if(!gameObject.activeSelf)
				return;
		}
	
		// Coroutines only run on an active object, so under an inactive parent no fade starts.
		if(gameObject.activeSelf && gameObject.activeInHierarchy)
		{
			isFadingOut = !trueOrFalse;
			// A newer request makes any earlier IsVisible coroutine skip its deactivation.
			visibleRequest++;
			StartCoroutine(IsVisible(trueOrFalse));
		}
	}

	public void InstantLineActive(bool trueOrFalse)
	{
		gameObject.SetActive(trueOrFalse);

		if(trueOrFalse)
		{
			UpdateAlpha(1);

			if(lineDotHighlight && gameObject.activeSelf && gameObject.activeInHierarchy)
			{
				StartCoroutine(moveLineDotParticle());
			}
		}
		else
		{
			UpdateAlpha(0);
		}
	}

	void Start () 
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		VectorLine.SetCamera3D(Camera.main);
		// Width is thickness per 129 pixels of screen height: thickness 2 at height 1080 gives 2 ×
		// 1080 / 129 ≈ 16.74.
		mWidth = thickness * (screenHeight / 129f);
		if(points.Length <= 0)
			lineStartingDot = null;
		else if(useEndPoint)
			lineStartingDot = points[points.Length - 1];
		else
			lineStartingDot = points[0]; 

		MakeLine();
		// Runs after MakeLine, so the line exists even when the object starts hidden.
		gameObject.SetActive(activeOnStart);
	}

	void Update() 
	{
		if(Application.isPlaying)
		{
			if(screenWidth != Screen.width || screenHeight != Screen.height)
			{
				screenWidth = Screen.width;
				screenHeight = Screen.height;
				mWidth = thickness * (screenHeight / 129f); 
				if(myLine != null)
				{
					myLine.lineWidth = mWidth;
					myLine.Draw3D();
				}
			}
		}
	}

	void MakeLine()
	{
		if(transform.parent != null)
			guiLayer = transform.parent.gameObject.layer;

		VectorLine.vectorLayer3D = guiLayer;

		// Removes a line object left under this transform by an earlier build, so repeated runs do
		// not stack copies.
		if(transform.FindChild("Vector MyLine") != null)
			DestroyImmediate(transform.FindChild("Vector MyLine").gameObject);
		
		if (points.Length <= 0) return ;
		LoadPositions();

		if(transform.FindChild("Vector MyLine") == null)
		{
			// Snapshots the settings used to build the line.
			pointLength = points.Length;
			mLinePoints = linePoints;
			mLineType = lineType;
			mJoins = joins;
			mlineMaterial = lineMaterial;
			mColor = color;
			mThickness = thickness;
			screenHeight = Screen.height;
			screenWidth = Screen.width;
			mWidth = thickness * (screenHeight / 129f); 
			myLine = new VectorLine("MyLine", linePoints, color, lineMaterial, mWidth, lineType, joins);
			myLine.vectorObject.transform.parent = transform;
	
			if(isTiledTexture){
				myLine.SetTextureScale (transform, textureScale);
			}
			myLine.Draw3D();
		}
	}

	void LoadPositions()
	{
		Vector3[] positions = new Vector3[points.Length];
		for(int i = 0; i < points.Length; i++)
		{
			positions[i] = points[i].position;
		}

		linePoints = positions;
	}

	void CheckVectorLine()
	{
		if(myLine == null)
			MakeLine();
	}

	/// <summary>
	/// Keeps the line's RGB and replaces only alpha; without a line it does nothing.
	/// </summary>
	void UpdateAlpha(float currentValue)
	{
		if(myLine == null)
			return;
		Color currentColor = new Color(color.r, color.g, color.b,currentValue);
		myLine.SetColor(currentColor);
	}

	/// <summary>
	/// Tweens alphaValue to 1 or 0 over fadeDuration, killing earlier tweens on this component
	/// first so two fades never fight.
	/// </summary>
	void TweenAlpha(bool isActive)
	{
		float newTween = isActive ? 1 : 0;

		GoTweenConfig logoConfig = new GoTweenConfig ()
			.floatProp ("alphaValue", newTween)
				.onUpdate ( tweenAlphUpdate => {
				UpdateAlpha(alphaValue);
			});

		Go.killAllTweensWithTarget(this);
		Go.to (this, fadeDuration, logoConfig);
	}

	/// <summary>
	/// Captures the request number so that, after the fade, the object is deactivated only if this
	/// hide is still the latest request.
	/// </summary>
	IEnumerator IsVisible(bool isActive)
	{
		int request = visibleRequest;
		TweenAlpha(isActive);
		yield return new WaitForSeconds(fadeDuration);

		if(!isActive && request == visibleRequest)
		{
			gameObject.SetActive(false);
		}
		else
		{
			yield break;
		}
	}

	IEnumerator moveLineDotParticle()
	{
		lineDotHighlight.transform.position = lineStartingDot.position;
		// Shifts the dot one unit lower on z.
		lineDotHighlight.transform.position = new Vector3(lineDotHighlight.transform.position.x, lineDotHighlight.transform.position.y, lineDotHighlight.transform.position.z - 1);
		lineDotHighlight.startColor = color;
		// Waits one frame after moving the dot before playing it.
		yield return null;
		lineDotHighlight.Play();
	}
}
