/*
 * Provides a call that springs an NGUI draggable panel so a chosen object sits at the panel's
 * clipped centre. RecenterOnGameObject finds the parent UIDraggablePanel the first time it runs
 * and caches it. It then works out the world-space centre of the clip area and stops any drag
 * momentum. Finally it starts a SpringPanel toward an offset measured in the panel's local space,
 * with locked drag axes removed from that offset.
 */
using UnityEngine;

/// <summary>
/// This script makes it easy to create y-agnostic or x-agnostic draggable panels for frameworks like Infinity.
/// Simply keep your scroll view half Infinity's size and parent it to your panel, then attach UICenterOnTarget
/// to an object that will always reside at 0,0 within Infinity (such as a plus button, which the contents of the list won't covor)
/// Using the optional halfOffset creates a buffer that should keep a reasonable amount of contents visible while still keeping your
/// target at the center.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Center On Target (velvavia)")]
public class UICenterOnTarget : MonoBehaviour
{
	UIDraggablePanel mDrag;

	UnityEngine.GameObject mCenteredObject;

	public UnityEngine.GameObject centeredObject	{ get { return mCenteredObject; } }

	public float springStrength = 8f;

	public bool halfOffset = true;

	public void RecenterOnGameObject(GameObject target)
	{
		// The panel is looked up only once and then reused; if no parent has one, the component
		// disables itself and later calls do nothing.
		if (mDrag == null)
		{
			mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);

			if (mDrag == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work", this);
				enabled = false;
				return;
			}
		}

		if(mDrag.panel == null)
		{
			return;
		}

		Vector4 clipRange = mDrag.panel.clipRange;
		Transform panelTrans = mDrag.panel.cachedTransform;
		Vector3 pos = panelTrans.localPosition;
		// Adding the clip offset to the panel's local position gives the centre of the visible
		// area. Converting through the parent puts that centre in world space, and halfOffset
		// halves that world point.
		pos.x += clipRange.x;
		pos.y += clipRange.y;
		pos = (halfOffset) ? panelTrans.parent.TransformPoint(pos) / 2f : panelTrans.parent.TransformPoint(pos);

		Vector3 moveAmount = pos - mDrag.currentMomentum * (mDrag.momentumAmount * 0.1f);
		// Momentum is cleared so that leftover drag motion does not work against the spring.
		mDrag.currentMomentum = Vector3.zero;

		float targetDistance = float.MaxValue;
		Transform closestChild = transform;

		if (target != null)
		{
			mCenteredObject = target;

			Vector3 targetPos = panelTrans.InverseTransformPoint(target.transform.position);
			Vector3 panelCenter = panelTrans.InverseTransformPoint(pos);
			// Both points are in the panel's local space, so the difference is how far the panel
			// must move. For example, a target at (120, 40) and a centre at (20, 0) give an offset
			// of (100, 40).
			Vector3 offset = targetPos - panelCenter;
			
			// A zero drag scale means that axis is locked. With scale (1, 0, 0), the offset (100,
			// 40, 0) becomes (100, 0, 0), so the panel moves only horizontally.
			if(mDrag.scale.x == 0f) offset.x = 0f;
			if(mDrag.scale.y == 0f) offset.y = 0f;
			if(mDrag.scale.z == 0f) offset.z = 0f;
		
			SpringPanel.Begin(mDrag.gameObject, panelTrans.localPosition - offset, springStrength);
		}
		else
		{
			// A null target only clears centeredObject and leaves the panel where it is.
			mCenteredObject = null;
		}
	}
}
