/*
 * One carousel slot that holds at most one display item under its pivot. Once SetUpNode links a
 * recycler, enabling or disabling the slot queues it there, so the recycler can hand it an item or
 * take its item back.
 */
using UnityEngine;

public class CarouselNode : MonoBehaviour {

	UICarousel carouselReference;
	CarouselRecycler recycler;
	public Transform pivot;

	public GameObject snappedGameObject = null;
	
	public void SetUpNode(UICarousel carousel, CarouselRecycler carouselRecycler)
	{
		carouselReference = carousel;
		recycler = carouselRecycler;
	}

	void OnEnable()
	{
		if (recycler != null)
		{
			recycler.OnNodeBecameVisible(this);
		}
	}

	void OnDisable()
	{
		if (recycler != null)
		{
			recycler.OnNodeBecameHidden(this);
		}
	}

	public void parentVisualNodeToPivotAndMakeActive(GameObject visualNode)
	{
		visualNode.transform.parent = pivot.transform;
		visualNode.transform.localPosition = Vector3.zero;
		visualNode.transform.localRotation = Quaternion.identity;
		snappedGameObject = visualNode;
		snappedGameObject.SetActive(true);
	}
}
