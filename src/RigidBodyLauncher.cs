/*
 * Spawns copies of a Rigidbody prefab as children of this object at a steady interval, gives each
 * a random rotation, position, push and spin, and destroys each after lifeTime seconds. Update
 * drives it: once the delay counts down, it launches on that interval and, unless looping, stops
 * when duration runs out.
 */
using UnityEngine;

public class RigidBodyLauncher : MonoBehaviour
{
	public Rigidbody prefabObject;

	public float duration = 5f;
	public float emission = 75f;
	public float lifeTime = 2f;

	public Vector3 initialForce = Vector3.up;

	public Vector3 startRotation1 = Vector3.zero;
	public Vector3 startRotation2 = Vector3.zero;

	public Vector3 torqueRange1 = Vector3.zero;
	public Vector3 torqueRange2 = Vector3.zero;

	public Vector3 launchAreaExtends = Vector3.zero;

	public Vector3 randomForce = Vector3.zero;

	public bool playOnAwake;
	public bool loop;
	public bool randomDirection;
	public float delay;

	private float mDuration;
	private float mDelay;

	private float rate;
	private bool isPlaying;

	void Awake()
	{
		mDelay = delay;
		mDuration = duration;

		if (playOnAwake)
			Play();
	}

	void OnDisable()
	{
		// Awake does not run again on re-enable, so this restores the play-on-awake state for the
		// next enable.
		isPlaying = playOnAwake;
		Reset();
	}

	void Update ()
	{
		if (!isPlaying )
			return;

		// A delay of zero or less leaves mDelay at or below zero, so launching starts at once.
		if (delay > 0)
			mDelay -= Time.deltaTime;

		if ( mDelay <= 0)
		{
			if (!loop)
			{
				mDuration -= Time.deltaTime;
				if ( mDuration <= 0 )
					Stop();
			}

			rate -= Time.deltaTime;

			if( rate <= 0)
			{
				// Seconds between launches: lifeTime 2 and emission 75 give about 0.027 s. Only
				// one launch happens per frame, so slow frames launch less often.
				rate = Mathf.Max(lifeTime / emission, 0);

				Launch();
			}
		}
	}

	public void Play()
	{
		isPlaying = true;
	}

	public void Stop()
	{
		isPlaying = false;
		Reset ();
	}

	public void Reset()
	{
		rate = 0;
		mDelay = delay;
		mDuration = duration;
	}

	void Launch()
	{
		Rigidbody r = (NGUITools.AddChild(gameObject, prefabObject.gameObject) as GameObject).rigidbody;
		r.transform.localRotation = Quaternion.Euler
			(Random.Range(startRotation1.x,startRotation2.x),Random.Range(startRotation1.y,startRotation2.y),Random.Range(startRotation1.z,startRotation2.z));

		Destroy(r.gameObject, lifeTime);

		// Random offset of up to plus or minus launchAreaExtends on each axis around this object.
		r.transform.localPosition = new Vector3(Random.Range(launchAreaExtends.x,-launchAreaExtends.x),
			Random.Range(launchAreaExtends.y,-launchAreaExtends.y),Random.Range(launchAreaExtends.z,-launchAreaExtends.z));
		
		r.AddForce(initialForce);

		if(randomDirection)
		r.AddForce(new Vector3(Random.Range(-randomForce.x,randomForce.x),
			Random.Range(-randomForce.y,randomForce.y),Random.Range(-randomForce.z,randomForce.z)));

		r.AddRelativeTorque(new Vector3(Random.Range(torqueRange1.x, torqueRange2.x),
			Random.Range(torqueRange1.y,torqueRange2.y),Random.Range(torqueRange1.z,torqueRange2.z)), ForceMode.Impulse);
	}
}
