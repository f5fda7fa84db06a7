/*
 * Moves the trail object endlessly around a closed spline through pathPoints, one loop per second
 * with linear easing, and plays the particles whenever the component is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LineRacer : MonoBehaviour
{
	public TrailRenderer racerObject;
	public Transform[] pathPoints;
	public ParticleSystem particles;
	public GameObject bonusSprite;
	GoSpline path;
	GoTween tween;

	void Awake()
	{	
		NGUITools.SetActive(racerObject.gameObject, false);
	}

	void Start()
	{
		StartCoroutine(StartLate());
	}

	IEnumerator StartLate()
	{
		// Waits one frame before reading the point positions. The racer stays hidden from Awake
		// until it has been placed on the first point.
		yield return null;
		List<Vector3> points = new List<Vector3>();

		foreach(Transform p in pathPoints)
		{
			points.Add(p.position);
		}

		path = new GoSpline(points, true);
		path.closePath();
		
		GoTweenConfig config = new GoTweenConfig()
			.positionPath (path)
				.setEaseType( GoEaseType.Linear)
				.setIterations(-1);

		tween = Go.to( racerObject.transform, 1, config );

		racerObject.transform.position = points[0];
		NGUITools.SetActive(racerObject.gameObject, true);
	}

	void OnEnable()
	{
		// tween is still null on the first enable, which happens before the coroutine started in
		// Start has created it.
		if( tween != null ) tween.restart();
		particles.Play();
	}
}
