/*
 * An item shown on the lobby carousel; it knows the carousel it belongs to (SetCarousel).
 */
using UnityEngine;

public class UICarouselDraggableItem : MonoBehaviour
{
	public UICarousel carousel;

	public void SetCarousel(UICarousel carousel)
	{
		this.carousel = carousel;
	}
}
