/*
 * Moves its object along a spline through a list of transforms with a Go tween, then signals
 * arrival. OnEnable resets the object to the local position recorded in Awake, builds the path and
 * can start the flight at once or after a delay. On completion it sends DestinationReached to
 * itself and to an optional target, can post a notification, can fade its child sprite and texture
 * to clear, and plays a coin highlight if present.
 */
using System.Collections;
using UnityEngine;

public class FlyToTarget : MonoBehaviour
{
	public bool flyOnEnable;

	public float flyDelay;

	public Transform[] transformPath;

	private Vector3[] targets = new Vector3[0];

	public float time = 2f;

	public GoEaseType flyEaseType;

	public bool ignoreTimeScale;

	private bool isLocal;

	public GameObject destinationReachedTarget;

	public Vector3 randomizePathPoint = Vector3.zero;

	private Vector3 originalPos;

	public string postNotificationOnReached = string.Empty;

	private UISprite sprite;

	private UITexture texture;

	public bool setAlphaToZeroOnComplete;

	private PlayCoinHighlight disableEffect;

	public void Awake()
	{
		originalPos = base.transform.localPosition;
		if (setAlphaToZeroOnComplete)
		{
			sprite = (base.transform.GetComponentInChildren(typeof(UISprite)) as UISprite);
			texture = (base.transform.GetComponentInChildren(typeof(UITexture)) as UITexture);
		}
		disableEffect = GetComponent<PlayCoinHighlight>();
	}

	public void OnEnable()
	{
		base.transform.localPosition = originalPos;
		// Builds a path once when none exists; a flyOnEnable object rebuilds it on every enable,
		// drawing new random offsets.
		if (transformPath.Length > 0 && targets.Length == 0)
		{
			SetFlyPath(transformPath);
		}
		if (flyOnEnable)
		{
			SetFlyPath(transformPath);
			if (flyDelay == 0f)
			{
				Fly(targets);
			}
			else
			{
				StopAllCoroutines();
				StartCoroutine(yieldFly(flyDelay));
			}
		}
		if (setAlphaToZeroOnComplete)
		{
			if (sprite != null)
			{
				sprite.alpha = 1f;
				sprite.color = Color.white;
			}
			if (texture != null)
			{
				texture.alpha = 1f;
				texture.color = Color.white;
			}
		}
	}

	public void OnDestroy()
	{
		Go.killAllTweensWithTarget(base.transform);
	}

	public void Fly(Vector3[] mPath)
	{
		Fly(mPath, null);
	}

	/// <summary>
	/// A null sendReachedEventTo keeps whatever target was set before.
	/// </summary>
	public void Fly(Vector3[] mPath, GameObject sendReachedEventTo)
	{
		targets = mPath;
		if (targets.Length > 0)
		{
			GoSpline spline = new GoSpline(targets, false);
			GoTweenConfig goTweenConfig = new GoTweenConfig().positionPath(spline, false).setEaseType(flyEaseType)
				.setDelay(flyDelay)
				.onComplete(delegate
				{
					TweenComplete();
				});
			Go.to(base.transform, time, goTweenConfig);
		}
		if (sendReachedEventTo != null)
		{
			destinationReachedTarget = sendReachedEventTo;
		}
	}

	private IEnumerator yieldFly(float delay)
	{
		yield return new WaitForSeconds(delay);
		// The coroutine has already waited, so the tween's own delay is zeroed for this call and
		// restored afterwards.
		float savedDelay = flyDelay;
		flyDelay = 0f;
		Fly(targets);
		flyDelay = savedDelay;
	}

	private void SetFlyPath(Transform[] transforms)
	{
		// Layout is an extrapolated start point, the current world position, each path transform,
		// then an extrapolated end point; e.g. two transforms give five points, with targets[0] =
		// 2*targets[1] - targets[2] and targets[4] = 2*targets[3] - targets[2].
		targets = new Vector3[transforms.Length + 3];
		targets[1] = base.transform.position;
		for (int i = 2; i < targets.Length - 1; i++)
		{
			Vector3 zero = Vector3.zero;
			// The random offset, from 0 up to each axis of randomizePathPoint, skips the final
			// transform so the flight still ends on it.
			if (i < targets.Length - 2 && randomizePathPoint != Vector3.zero)
			{
				zero = new Vector3(Random.Range(0f, randomizePathPoint.x), Random.Range(0f, randomizePathPoint.y), Random.Range(0f, randomizePathPoint.z));
			}
			targets[i] = transforms[i - 2].position + zero;
		}
		targets[0] = targets[1] - (targets[2] - targets[1]);
		targets[targets.Length - 1] = targets[targets.Length - 2] - (targets[targets.Length - 3] - targets[targets.Length - 2]);
	}

	private void TweenComplete()
	{
		base.gameObject.SendMessage("DestinationReached", SendMessageOptions.DontRequireReceiver);
		if (!string.IsNullOrEmpty(postNotificationOnReached))
		{
			NotificationCenter.DefaultCenter.PostNotification(null, postNotificationOnReached);
		}
		if (destinationReachedTarget != null)
		{
			destinationReachedTarget.SendMessage("DestinationReached");
		}
		if (setAlphaToZeroOnComplete)
		{
			if (sprite != null)
			{
				sprite.alpha = 0f;
				sprite.color = Color.clear;
			}
			if (texture != null)
			{
				texture.alpha = 0f;
				texture.color = Color.clear;
			}
		}
		if ((bool)disableEffect)
		{
			disableEffect.Play();
		}
	}
}
