// Stand-in for NGUI's TweenTransform: tweens a transform's position, rotation and scale toward another transform.
using UnityEngine;

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	Transform mTrans;
	Vector3 mPos;
	Quaternion mRot;
	Vector3 mScale;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (to == null) return;
		if (mTrans == null)
		{
			mTrans = transform;
			mPos = mTrans.position;
			mRot = mTrans.rotation;
			mScale = mTrans.localScale;
		}
		Vector3 pos = (from != null) ? from.position : mPos;
		Quaternion rot = (from != null) ? from.rotation : mRot;
		Vector3 scale = (from != null) ? from.localScale : mScale;
		mTrans.position = pos * (1f - factor) + to.position * factor;
		mTrans.localScale = scale * (1f - factor) + to.localScale * factor;
		mTrans.rotation = Quaternion.Slerp(rot, to.rotation, factor);
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform to)
	{
		TweenTransform comp = UITweener.Begin<TweenTransform>(go, duration);
		comp.from = null;
		comp.to = to;
		comp.mTrans = null;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
