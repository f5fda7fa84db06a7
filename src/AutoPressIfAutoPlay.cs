/*
 * Simulates a tap when its object is enabled during auto-play. OnEnable waits a moment, then
 * ClickSoon checks AutoPlaySelf.playing. After delay seconds either this object or one random
 * child receives OnClick, and the child path can also count as a level load.
 */
using UnityEngine;

public class AutoPressIfAutoPlay : MonoBehaviour
{
	public bool randomlyPressAChild = false;
	public bool countAsLevelLoad = false;
	public float delay = 0.5f;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnEnable()
	{
		Invoke("ClickSoon", 0.05f);
	}

	public void ClickSoon()
	{
		if (AutoPlaySelf.playing)
		{
			if (!randomlyPressAChild)
			{
				Invoke("Click", delay);
			}
			else if (randomlyPressAChild)
			{
				Invoke("ClickAChild", delay);
			}
		}
	}

	public void Click()
	{
		gameObject.SendMessage("OnClick");
	}

	public void ClickAChild()
	{
		int chosenChild = UnityEngine.Random.Range(0, transform.childCount);
		print("Randomly chose "+transform.GetChild(chosenChild).gameObject.name);
		NGUITools.SetActive(transform.GetChild(chosenChild).gameObject, true);
		if (countAsLevelLoad)
		{
			AutoPlaySelf.levelsPlayed++;
		}
		transform.GetChild(chosenChild).gameObject.SendMessage("OnClick");
	}
}
