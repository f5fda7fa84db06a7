/*
 * Drives the daily treasure entry button. On each logic tick it copies the manager's timer message
 * into the label, and a click queues the treasure window. Awake subscribes the click handler and a
 * static carousel registration event. The first carousel with id "default" is kept and
 * unsubscribed, after which a click only queues the window once that carousel reports IsReady.
 */
using UnityEngine;

public class DailyTreasureButton : FrameSkipper
{

	public UILabel timerLabel;
	public UILabel chestCountLabel;
	public GameObject button;
	private bool isRegistered;
	private CarouselRecycler carouselRecycler;
	private void Awake()
	{
		Register();
	}
	protected override void UpdateLogic()
	{
		// A button without a timer label skips the update but still handles clicks.
		if (timerLabel == null)
		{
			return;
		}
		SetTimerLabel(DailyTreasureManager.Instance.TimerMessage);
	}
	private void OnDestroy()
	{
		UnRegister();
	}
	
	public void SetTimerLabel(string message)
	{
		timerLabel.text = message;
	}
	private void Register()
	{
		// The guard stops a second Register from adding both handlers twice.
		if (isRegistered)
		{
			return;
		}

		isRegistered = true;

		UIEventListener.Get(button).onClick += ButtonClicked;
		CarouselRecycler.RegisterForCarousel += OnCarouselRegister;
	}

	private void OnCarouselRegister(CarouselRecycler carouselInstance)
	{
		if(carouselInstance.carouselID == "default")
		{
			CarouselRecycler.RegisterForCarousel -= OnCarouselRegister;
			carouselRecycler = carouselInstance;
		}
	}
	
	private void UnRegister()
	{
		isRegistered = false;
		UIEventListener.Get(button).onClick -= ButtonClicked;
		// Stop listening for carousel registration as well.
		CarouselRecycler.RegisterForCarousel -= OnCarouselRegister;
	}
	
	private void ButtonClicked(GameObject sender)
	{
		if (carouselRecycler != null)
		{
			if (carouselRecycler.IsReady)
			{
				DailyTreasureManager.Instance.QueueShowWindow();
			}
		}
		else
		{
			DailyTreasureManager.Instance.QueueShowWindow();
		}
	}
}
