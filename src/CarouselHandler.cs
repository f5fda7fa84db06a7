/*
 * Singleton that shows the carousel's root panel through NGUI activation.
 */
using UnityEngine;

public class CarouselHandler : MonoSingleton<CarouselHandler> {

	public GameObject carouselRootPanel;

	public void ActivateCarousel()
	{
		NGUITools.SetActive(carouselRootPanel.gameObject, true);
	}

}
