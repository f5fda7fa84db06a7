/*
 * Spawns a row of path dots as children and places them either on a generated zigzag or on one of
 * the preset paths under presetsRoot. It tints the dots with a cyan-to-magenta gradient and lights
 * some of them, immediately or one after another. Start builds and lights the dots.
 * UpdatePathPoints relights the existing list the same way, so Start must have filled
 * pathPointsList first. Each dot is switched on through ToggleSprite, which hands off to the dot's
 * own delayed toggle.
 */
using UnityEngine;

public class MainMenuCarouselPath : MonoBehaviour 
{	
	/// <summary>
	/// Shared by every instance, so successive carousels cycle through the preset paths in order.
	/// The value -1 makes the first call pick preset 0.
	/// </summary>
	static int pathSequenceIndex = -1;
	public enum PathCreationMethod { GenerateFromCode = 0, UsePresetPaths };
	public PathCreationMethod pathCreationMethod;
	public MainMenuCarouselPathDot pathPointPrefab;
	public Transform presetsRoot;
	
	//change if number of paths are added or removed.
	public int numOfPathPoints = 9;
	public float xDist = 33.0f;
	[HideInInspector] public bool tweenScalePathDots = true;
	[HideInInspector] public bool recentreOnDots = true;
	
	
	// for generateing paths from code
	public Vector2 randomY = new Vector2(-10,10);
	public string currSpriteName = "box_trough";
	public string toggleSpriteName = "box_button";
	
	//change if more dots need lighting on start randomly
	[HideInInspector] public int numLighted;
	[HideInInspector] public int numLightedNoDelay;
	[HideInInspector] public float extraDelay;
	[HideInInspector] public float delayPerDot;
	[HideInInspector] public bool lastDot;
	int chosenPath;
	
	public System.Collections.Generic.List<MainMenuCarouselPathDot> pathPointsList = new System.Collections.Generic.List<MainMenuCarouselPathDot>();
	public bool useGradientColor =true;
	private Color[] colors;
	public bool isLastItem;

	void Start()
	{
		// Get all the colors for the dots
		GetColors();
		if(pathCreationMethod == PathCreationMethod.UsePresetPaths)
			GetPath();

		float delay = extraDelay;
		// Integer division centres the row: with 9 points and xDist 33, 9/2 = 4, so x runs from
		// -132 to 132 in steps of 33.
		float pos = 0.0f - xDist*(numOfPathPoints/2);
		// numLighted and numLightedNoDelay are consumed in place, so they must be set again before
		// each lighting pass. Example: numLightedNoDelay 3 and numLighted 2 light dots 0 and 1 at
		// once. Dots 2 and 3 then light after extraDelay and extraDelay + delayPerDot, and dot 3
		// gets the arrow when lastDot is set.
		numLighted--;
		bool newExtraLightCoroutineneedsStarting = numLightedNoDelay > 0 ? true : false;
		numLightedNoDelay--;

				
		
		for(int i=0; i<numOfPathPoints; i++)
		{			
			GameObject clone = NGUITools.AddChild(this.gameObject, pathPointPrefab.gameObject);
			MainMenuCarouselPathDot dot = clone.GetComponent<MainMenuCarouselPathDot>();
			dot.name = "PathPoint_" + i;
			
			//set an initial position for the dot in path.
			if(pathCreationMethod == PathCreationMethod.GenerateFromCode)
			{
				dot.gameObject.transform.localPosition = new Vector3(pos, Random.Range(randomY.x, randomY.y), 0);
			}
			else if(pathCreationMethod == PathCreationMethod.UsePresetPaths)
			{
				dot.gameObject.transform.localPosition = GetPointFromChosenPath(i);
			}
			pos += xDist;
			
			//set up the dots
			dot.gameObject.GetComponentInChildren<UISprite>().spriteName = currSpriteName;
			
			dot.mainParent = gameObject.transform.parent.gameObject;
			
			pathPointsList.Add(dot);
			if(useGradientColor)dot.dotToggleOn.color = colors[i];
			
			if(numLightedNoDelay > 0)
			{
				ToggleSprite(i, true, 0);
				numLightedNoDelay--;
			}
			else if(numLighted > 0 || newExtraLightCoroutineneedsStarting){
				if(newExtraLightCoroutineneedsStarting)
				{
					numLighted++;
					newExtraLightCoroutineneedsStarting = false;
				}
				if(lastDot && numLighted == 1)
				{
					ToggleSprite(i, true, delay, true);
				}
				else
				{
					ToggleSprite(i, true, delay);
				}
				delay = delay + delayPerDot;
				numLighted--;
				
			}
		}
   	}
	
	public void UpdatePathPoints()
	{
		// Get all the colors for the dots
		GetColors();
		if(pathCreationMethod == PathCreationMethod.UsePresetPaths)
			GetPath();
		
		float delay = extraDelay;
		float pos = 0.0f - xDist*(numOfPathPoints/2);
		numLighted--;
		bool newExtraLightCoroutineneedsStarting = numLightedNoDelay > 0 ? true : false;
		numLightedNoDelay--;

		for(int i=0; i<numOfPathPoints; i++)
		{
		   if(numLightedNoDelay > 0)
			{
				ToggleSprite(i, true, 0);
				numLightedNoDelay--;
			}
			else if(numLighted > 0 || newExtraLightCoroutineneedsStarting){
				if(newExtraLightCoroutineneedsStarting)
				{
					numLighted++;
					newExtraLightCoroutineneedsStarting = false;
				}
				if(lastDot && numLighted == 1)
				{
					ToggleSprite(i, true, delay, true);
				}
				else
				{
					ToggleSprite(i, true, delay);
				}
				delay = delay + delayPerDot;
				numLighted--;
				
			}
		}
	}
	
	private void GetPath()
	{
		pathSequenceIndex ++;
		if(pathSequenceIndex >= presetsRoot.childCount)
		{
			pathSequenceIndex = 0;
		}
		
		chosenPath = pathSequenceIndex;
	}
	
	private Vector3 GetPointFromChosenPath(int index)
	{
		// The chosen preset needs a child for every index up to numOfPathPoints - 1.
		return presetsRoot.GetChild(chosenPath).GetChild(index).localPosition;
	}
	
	public void ToggleSprite(int i, bool toggleOn, float delay = 0, bool toggleArrow = false)
	{
		// When returning to a previous stage, dots light immediately without recentring and the
		// menu buttons are unlocked without animation. Otherwise the given delay and recentring
		// apply.
		if(toggleOn && MonoSingleton<GameControlUI>.Instance.isPreviousStage == true)
		{
			pathPointsList[i].togglePathDot(true, 0, toggleArrow, tweenScalePathDots, false);
			
			MonoSingleton<MenuFlatDraggable>.Instance.UnlockButtonsWithoutAnim();
		}
		else if(toggleOn && MonoSingleton<GameControlUI>.Instance.isPreviousStage == false)
		{
			pathPointsList[i].togglePathDot(true, delay, toggleArrow, tweenScalePathDots, recentreOnDots);
		}
		else
		{
			pathPointsList[i].togglePathDot(false, 0, false);
		}
	}

	public void ResetPathDots()
	{
		for(int i=0; i<pathPointsList.Count; i++)
			pathPointsList[i].togglePathDot(false, 0, false);
	}

	private void GetColors()
	{	
		colors = new Color[numOfPathPoints];

		Debug.LogError("GetColors: ButtonLevelLoaders no longer exist");

		Color col1 = Color.cyan;
		Color col2 = Color.magenta;
		for (int i = 0; i < numOfPathPoints; i++){
			// The gradient weight falls from 1 to 1/numOfPathPoints, so the first dot is cyan and
			// the last is close to, but not fully, magenta.
			float gradient = 1.0f - ((float)i / (float)numOfPathPoints);
			colors[i] = Color.Lerp (col2, col1,gradient);		
		}	
	}
}
