/*
 * Shows the window that matches SalesHandler's current sale and hides every other window. CheckIn
 * is the central path: it fetches the sale, PickWindowForSale maps it to one of the serialized
 * windows, that window gets the sale, SalesTrigger is queued as a popup, and the sale is marked
 * seen and saved. Callers reach it through the OnShowSaleWindow global event, a delayed check
 * after Start, ShowOnlyIfNewSale, and SetSaleAndShow, which first forces a sale type. The first
 * instance persists across scenes and listens for the event; later instances destroy themselves.
 */
using UnityEngine;
using Com.EpixCode.Util.Events.EpixEvents;

/// <summary>
/// Handles the different Sale Windows for showing up.
/// </summary>
public class SaleWindowManager: MonoSingleton<SaleWindowManager>
{
	/// <summary>
	/// Global event name this manager listens for; Awake registers the listener and OnDestroy
	/// removes it.
	/// </summary>
	public const string ShowSaleWindowEvent = "OnShowSaleWindow";
	[SerializeField] SaleWindow dueForDalneVexSaleWindow;
	[SerializeField] SaleWindow vipMembersOnlySaleWindow;
	[SerializeField] SaleWindow betDalneVexBigSaleWindow;
	[SerializeField] SaleWindow specialDeliverySaleWindow;
	[SerializeField] SaleWindow skysTheLimitSaleWindow;
	[SerializeField] SaleWindow limitedTimeOffersWindow;
	[SerializeField] SaleWindow reminder_first_purchase;
	[SerializeField] SaleWindow reminder_vip_sale;
	[SerializeField] SaleWindow game_of_the_week;
	[Tooltip("Background that is activated when any window is active")]
	[SerializeField] public UIPanel background;

	private Sale currentSale;
	private SaleWindow currentWindow;
	private int currentFrame = 0;
	private int frameSkipper = 60 * 60;
	/// <summary>
	/// Set by SetSaleAndShow and cleared after the next CheckIn that shows a window; it is passed
	/// negated to the popup manager.
	/// </summary>
	private bool forceShowCurrentWindow = false;
	/// <summary>
	/// Static guard shared by all instances, so only the first one survives Awake.
	/// </summary>
	private static bool initialized;

	/// <summary>
	/// Holds the five main windows and is built once by initSalesWindow; HideAll handles the other
	/// four windows one by one.
	/// </summary>
	private SaleWindow[] saleWindows;

	private void OnShowSaleWindow(IEventObject evento)
	{
		CheckIn(evento);
	}

	/// <summary>
	/// Does nothing when there is no sale or no window fits it. Other windows are hidden before the
	/// chosen one gets its sale. The sale is marked seen only after the popup is queued, so
	/// ShowOnlyIfNewSale and InvokedCheckIn won't show it again.
	/// </summary>
	public void CheckIn(IEventObject evento = null, int priority = 121)
	{
		initSalesWindow();
		SetCurrentSale(SalesHandler.Instance.GetCurrentSale());

		if(currentSale != null)
		{
			currentWindow = PickWindowForSale(currentSale);

			if(currentWindow == null)
				return;

			HideAll(currentWindow);
			currentWindow.SetCurrentSale(currentSale);  
			currentWindow.CheckIn();
			
			// The default priority is 121; the second argument is false when the caller forced
			// this window.
			ConnectionlessPopupManager.EnableWindow<SalesTrigger>(priority, !forceShowCurrentWindow);
			
			SalesHandler.Instance.GetCurrentSale().seen = true;
			SalesHandler.Instance.SaveCurrentSale();

			forceShowCurrentWindow = false;
		}
	}

	public void SetSaleAndShow(string saleType)
	{
		SetSaleAndShow(int.Parse(saleType));
	}

	public void SetSaleAndShow(int saleType)
	{
		SetSaleAndShow((SaleType)saleType);
	}

	/// <summary>
	/// Makes SalesHandler force a new sale of this type, then shows it; the string and int
	/// overloads convert to SaleType, so "3" becomes (SaleType)3.
	/// </summary>
	public void SetSaleAndShow(SaleType saleType, bool force = false)
	{
		this.forceShowCurrentWindow = force;
		
		SalesHandler.Instance.ForceSpecificSale(saleType);
		HideAll(null);
		
		// Clearing the cached sale and checking in again picks up the forced sale.
		SaleExpired();
	}

	/// <summary>
	/// Shows the sale only if one exists and hasn't been seen yet.
	/// </summary>
	public void ShowOnlyIfNewSale()
	{
		if(SalesHandler.Instance.GetCurrentSale()==null)
		{
			return;
		}

		if(SalesHandler.Instance.GetCurrentSale().seen)
		{
			return;
		}

		CheckIn();
	}

	public void SaleExpired ()
	{
		currentSale = null;
		CheckIn();
	}

	public void ShowWindow()
	{
		if(currentWindow)
		{
			currentWindow.Show();
		}
	}

	/// <summary>
	/// Hides all windows, then buys the product id that SalesHandler maps from the cached sale.
	/// </summary>
	public void Purchase ()
	{
		HideAll(null);
		App.Purchases.Purchase(SalesHandler.GetPurchaseIdBySale(currentSale));
	}
	
	private void Reset()
	{
		SetCurrentSale(SalesHandler.Instance.GetCurrentSale());
	}

	/// <summary>
	/// Tags each main window with its SaleWindowType so PickWindowForSale can match a normal sale
	/// by type; it runs once, since saleWindows stays non-null afterwards.
	/// </summary>
	private void initSalesWindow()
	{
		if(saleWindows==null)
		{
			dueForDalneVexSaleWindow.saleWindowType = SaleWindowType.DueForDalneVexSale;
			vipMembersOnlySaleWindow.saleWindowType = SaleWindowType.VipMembersOnlySale;
			betDalneVexBigSaleWindow.saleWindowType = SaleWindowType.BetDalneVexBigWindowSale;
			specialDeliverySaleWindow.saleWindowType = SaleWindowType.SpecialDeliverySale;
			skysTheLimitSaleWindow.saleWindowType = SaleWindowType.SkyTheLimitsSale;
			
			saleWindows = new SaleWindow[]
			{
				dueForDalneVexSaleWindow, 
				vipMembersOnlySaleWindow, 
				betDalneVexBigSaleWindow, 
				specialDeliverySaleWindow, 
				skysTheLimitSaleWindow
			};
		}
	}

	private void Start()
	{
		// the application is calling Destroy, the boot up muatates to a subscription prompt, 
		// then this comes to life again and shows the sales gfx overlapping the subscription
		// this fix will hopefully just call check in after the application is done
		Invoke("InvokedCheckIn", 1.5f);

		// Building the window array here lets HideAll work before any CheckIn has run.
		initSalesWindow();
	}

	// Update is called once per frame
	void Update()
	{
	}

	private void OnDestroy()
	{
		EventExtension.RemoveGlobalEventListener(this, ShowSaleWindowEvent, OnShowSaleWindow);
	}

	/// <summary>
	/// Runs 1.5 s after Start and shows the sale only if it hasn't been seen.
	/// </summary>
	private void InvokedCheckIn()
	{
		Sale currentSale = SalesHandler.Instance.GetCurrentSale();
		if (currentSale != null && !currentSale.seen)
		{
			CheckIn();
		}
	}
	
	private void SetCurrentSale (Sale sale)
	{
		currentSale = sale;
	}

	public void ShowBackground(bool state)
	{
		if(background)
		{
			NGUITools.SetActive(background.gameObject, state);
		}
	}

	/// <summary>
	/// Hides every window except the one passed in; null hides them all. It needs saleWindows,
	/// which initSalesWindow builds.
	/// </summary>
	public void HideAll(SaleWindow currentWindow)
	{
		for(int i = 0; i < saleWindows.Length; i++)
		{
			if(currentWindow != saleWindows[i])
			{
				saleWindows[i].Hide();
			}
		}

		if(currentWindow != limitedTimeOffersWindow)
		{
			limitedTimeOffersWindow.Hide();
		}
		
		if(currentWindow != reminder_first_purchase)
		{
			reminder_first_purchase.Hide();
		}
		
		if(currentWindow != reminder_vip_sale)
		{
			reminder_vip_sale.Hide();
		}
		
		if(currentWindow != game_of_the_week)
		{
			game_of_the_week.Hide();
		}
	}

	/// <summary>
	/// A normal sale is matched by SaleWindowType against the five main windows; reminders and game
	/// of the week have fixed windows. A subscription sale opens SubscriptionWindow directly and
	/// returns null, so CheckIn stops. Any other timed sale uses limitedTimeOffersWindow; anything
	/// else resets SalesHandler, which builds a new sale, and returns null.
	/// </summary>
	private SaleWindow PickWindowForSale(Sale sale)
	{
		switch(sale.saleType)
		{
			case SaleType.normal_sale:
			for(int i = 0; i < saleWindows.Length; i++)
			{
				if(sale.saleWindowType == saleWindows[i].saleWindowType)
				{
					return saleWindows[i];
				}
			}
			return null;				
			
			case SaleType.non_purchasers_reminder:
				return reminder_first_purchase;
			
			case SaleType.vip_reminder:
				return reminder_vip_sale;
		
			case SaleType.game_of_the_week:
				return game_of_the_week;

            case SaleType.subscription:
				showSubscritionWindow();
				return null;
			
			default:
			if(sale.IsTimedSale) 
			{
				return limitedTimeOffersWindow;
			}
			else
			{
				SalesHandler.Instance.Reset();
				return null;
			}
		}
	}
	
	/// <summary>
	/// Marks the sale seen and saves it here, because CheckIn returns before its own marking when
	/// the sale is a subscription.
	/// </summary>
	private void showSubscritionWindow()
	{
		HideAll(null);
		ConnectionlessPopupManager.EnableWindow<SubscriptionWindow>(128, true);
		
		SalesHandler.Instance.GetCurrentSale().seen = true;
		SalesHandler.Instance.SaveCurrentSale();
	}

	/// <summary>
	/// The first instance persists across scenes and registers for the show event; every later
	/// instance destroys itself.
	/// </summary>
	private void Awake()
	{
		if (!initialized)
		{
			DontDestroyOnLoad(gameObject);
			EventExtension.AddGlobalEventListener(this, ShowSaleWindowEvent, OnShowSaleWindow);

			initialized = true;
		}
		else
		{
			Destroy (gameObject);
		}
	}

}
