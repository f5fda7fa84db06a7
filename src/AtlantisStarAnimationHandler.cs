/*
 * Flies a star along a spline through the node transforms when the last free spin ends, then plays
 * a burst. Awake subscribes to OnSpinEnded. When the current spin is a free spin and the next
 * token is not, PlayTween runs after delay: it rebuilds the path, swaps the moving star in for the
 * static count, and tweens it along the path. When the tween completes, the burst plays and the
 * star hides.
 */
using UnityEngine;

public class AtlantisStarAnimationHandler : MonoBehaviour
{
	
	// Follwing delays should be set when available :
	public float delay = 0f;
	
	public GameObject staticStarCountUI;
	public GameObject dynamicStarUI;
	public ParticleSystem burst;
	
	public GoEaseType easeType = GoEaseType.CircInOut;
	public float duration = 1.0f;
	
	// points the star should go.
	public Transform[] nodes = new Transform[0];
	GoSpline splinePath;
	
	/// <summary>
	/// Ticking test in the inspector runs PlayTween once on the next Update, then clears itself.
	/// </summary>
	public bool test = false;
	
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
	}
	
	
	// Use this for initialization
	void Start ()
	{
		BuildPath();
	}
	
	void Update()
	{
		if( test )
		{
			test = false;
			PlayTween();
		}
	}
	
	private void OnEnable()
	{
		// Each enable shows the static count and hides the moving star. OnTweenComplete never
		// restores the static count, so it reappears only on the next enable.
		ActiveStarCountUI(true);
		ActiveDynamicStarUI(false);
	}
	
	void ActiveStarCountUI(bool isActive)
	{
		NGUITools.SetActive(staticStarCountUI, isActive);
	}
	
	void ActiveDynamicStarUI(bool isActive)
	{
		NGUITools.SetActive(dynamicStarUI, isActive);
	}
	
	void OnSpinEnded()
	{
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinType == SlotMachine.SpinType.FREESPIN
			&& MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() != SlotMachine.SpinType.FREESPIN
			)
		{
			Invoke("PlayTween", delay);
		}
	}
	
	void BuildPath()
	{
		if (nodes.Length == 0)
		{
			Debug.LogError("AtlantisStarAnimationHandler nodes array is empty. An second error will occurr when trying to animate on a path.");
			return;
		}
		
		Vector3[] getNodes = new Vector3[nodes.Length];
		
		for (int index = 0; index < nodes.Length; index++)
		{
			getNodes[index] = nodes[index].position;
		}
		splinePath = new GoSpline(getNodes, false);
	}
	
	void PlayTween()
	{
		// The path is rebuilt on every play, so it follows the nodes' current positions rather
		// than those captured in Start.
		BuildPath();
		
		dynamicStarUI.transform.position = nodes[0].position;
		ActiveDynamicStarUI(true);
		ActiveStarCountUI(false);
		
		
		GoTweenConfig config = new GoTweenConfig()
			.positionPath(splinePath, false, GoLookAtType.None, null)
			.setEaseType(easeType)
			.onComplete(delegate(AbstractGoTween complete)
			{
				OnTweenComplete();
		});

		Go.to(dynamicStarUI.transform, duration, config);
	}
	
	void OnTweenComplete()
	{
		burst.Play(true);
		ActiveDynamicStarUI(false);
	}
}
