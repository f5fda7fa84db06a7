/*
 * Moves this transform with a GoKit tween along a spline built from the world positions of the
 * path transforms. Each enable kills earlier tweens on the transform and remembers its local
 * position. If onEnable is set, it then starts the move. Disabling puts the transform back at that
 * remembered position, and finishing the move can deactivate the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweenMoveTo : MonoBehaviour {
	public float time			= 1f;
	public Transform[] path		= null;
	public GoLookAtType lookAt	= GoLookAtType.Forward;
	public float delay			= 0;
	public GoEaseType easeType	= GoEaseType.Linear;
	public GoLoopType loopType	= GoLoopType.RestartFromBeginning;
	public bool onEnable		= true;
	public bool disableAfterComplete = true;
	public int iterations		= -1;
	public bool ignoreTimeScale = true;
	
	private GoSpline goSpline	= null;
	private Vector3 startingPosition = Vector3.zero;
	
	public void Awake () 
	{
		if ( path != null && path.Length > 0 ) 
		{
			var movePath = new List<Vector3>();
			foreach( Transform t in path) {
				movePath.Add( t.position );
			}
			// The spline is built once in Awake, so moving the path points later has no effect; an
			// empty path leaves goSpline null.
			goSpline = new GoSpline(movePath, true);
		}
	}
	
	public void OnEnable () 
	{
		Go.killAllTweensWithTarget( transform );
		startingPosition = transform.localPosition;
		if ( onEnable ) {
			MoveTo ();
		}
	}
	public void OnDisable () 
	{
		transform.localPosition = startingPosition;
	}
	public void OnDestroy () {
		Go.killAllTweensWithTarget( transform );
	}
	
	public void MoveTo () 
	{
		GoTweenConfig goTween = new GoTweenConfig();
		goTween.positionPath( goSpline, false, lookAt, null ).setDelay( delay ).setEaseType( easeType ).setIterations( iterations ).onComplete( a => {
			OnComplete();
		});
		goTween.loopType = loopType;
		Go.to( transform, time, goTween );
	}
	
	void OnComplete () {
		if ( disableAfterComplete ) {
			NGUITools.SetActive( gameObject, false );
		}
	}
}
