/*
 * Drives the persistent loading overlay shown between menu and game, between machines, and for
 * other levels. Awake registers the singleton if none exists, subscribes to three loading
 * notifications, survives scene loads and builds its parts once through init. Each notification
 * picks a stats cluster for the current orientation and shows the camera, the matching transition
 * root and that cluster. TransitionFinished, marked for the animator, clears isActivated.
 */
using UnityEngine;

public class TransitionUI : MonoSingleton<TransitionUI>
{
	public const string id = "TransitionUI";
	
    private bool isActivated = false;
	
    [SerializeField] private Camera camera;
    [SerializeField, Tooltip("This will be instantiated in on start (optional)")]
    MachineStatsCluster machineStatsPrefab;
	MachineStatsCluster machineStatsCluster;
    [SerializeField, Tooltip("This will be instantiated in on start (optional)")]
    MachineStatsCluster portraitMachineStatsPrefab;
	MachineStatsCluster portraitMachineStatsCluster;
	
	[Header("Transition Roots")]
	public Transform menuToGameTransition;
	public Transform gameToMenuTransition;
	public Transform gameToGameTransition;
    public Transform otherTransition;

	[HideInInspector] public UIPanel logoPanel; 	
	[HideInInspector] public UIPanel portraitLogoPanel; 	

    [HideInInspector] public Transform logoTweenTo;
    [HideInInspector] public Transform portraitLogoTweenTo;

	MachineStatsCluster clusterToUse;

    public Texture fallbackLoadScreen;
	
    static bool IsReallyPortrait 
	{
		get	
		{
            if (Application.isEditor)
            {
                // In the editor the aspect ratio decides: a view 1920 high and 1080 wide gives
                // 1.78, so it counts as portrait, while a square view does not.
                return ((float)Screen.height / (float)Screen.width) > 1.0f;  // this is a cross platform way to check portrait
            }
			return    (Screen.orientation == ScreenOrientation.Portrait)
					||(Screen.orientation == ScreenOrientation.PortraitUpsideDown); // standard way to check orientation portrait or not
		}
    }

    /// <summary>
    /// Hides both clusters and chooses which one to show next. The portrait cluster is chosen only
    /// when the screen is portrait and that cluster exists; otherwise the landscape cluster is
    /// used.
    /// </summary>
    private void SetupCluster()
    {
		if(portraitMachineStatsCluster) NGUITools.SetActive(portraitMachineStatsCluster.gameObject, false);
		if(machineStatsCluster) NGUITools.SetActive(machineStatsCluster.gameObject, false);
		
        if (IsReallyPortrait && portraitMachineStatsCluster)
        {
            clusterToUse = portraitMachineStatsCluster;
        }
        else
        {
            clusterToUse = machineStatsCluster;
        }
    }
	
	void Awake()
	{
		// Register this object as the singleton if nothing has been registered yet.
		if (TransitionUI.Instance == null)
		{
			TransitionUI._Instance = this;
		}
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMenuLoadingSoon");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnOtherLevelLoadingSoon");
		
        // Kept across scene loads so the notification handlers still run while the next scene
        // replaces the current one.
        DontDestroyOnLoad(this.gameObject);
		
		init();
	}
	
	bool wasInit = false;
	
    void init()
    {
        // init must only run once.
        if (wasInit)
        {
            return;
        }
        
        wasInit = true;

        // At this point no clusters exist yet, so the SetupCluster inside this call leaves
        // clusterToUse empty until the closing SetupCluster.
        DeactivateAllTransitions();

		GameObject thingy = null;
        if (machineStatsPrefab)
        {
            // The prefab is deactivated first, so the copy AddChild makes starts inactive.
            NGUITools.SetActive(machineStatsPrefab.gameObject, false);
            thingy = NGUITools.AddChild(menuToGameTransition.gameObject, machineStatsPrefab.gameObject);
        }

		if (thingy)
        {
            machineStatsCluster = thingy.GetComponent<MachineStatsCluster>();
        }
        
		if (machineStatsCluster)
        {
            logoTweenTo = machineStatsCluster.logoTweenToTransform;

            if(logoTweenTo)
            {
                // A panel named Tweened Logo (Panel) is added under the tween target's parent, and
                // its UIPanel is stored in logoPanel.
                GameObject logoPanelGo = NGUITools.AddChild(logoTweenTo.parent.gameObject, new GameObject("Tweened Logo (Panel)"));
                UIPanel lp = logoPanelGo.AddComponent<UIPanel>();
                logoPanel = lp;
            }
        }

		if (machineStatsCluster) NGUITools.SetActiveSelf(machineStatsCluster.gameObject, false);
		NGUITools.SetActiveSelf(camera.gameObject, false);
		
        // The portrait prefab must carry a MachineStatsCluster with a logoTweenToTransform,
        // because neither is null-checked below.
        if (portraitMachineStatsPrefab)
        {
            GameObject portraitPanel = NGUITools.AddChild(menuToGameTransition.gameObject, portraitMachineStatsPrefab.gameObject);
            portraitMachineStatsCluster = portraitPanel.GetComponent<MachineStatsCluster>();
            portraitLogoTweenTo = portraitMachineStatsCluster.logoTweenToTransform;
            GameObject portraitPaneleLogoPanelGo = NGUITools.AddChild(portraitLogoTweenTo.parent.gameObject, new GameObject("Tweened Logo (Panel)"));
			UIPanel portraitlp = portraitPaneleLogoPanelGo.AddComponent<UIPanel>();
			portraitLogoPanel = portraitlp;
			NGUITools.SetActiveSelf(portraitMachineStatsCluster.gameObject, false);
			NGUITools.SetActiveSelf(camera.gameObject, false);
        }
        SetupCluster();
    }

	/// <summary>
	/// Needs clusterToUse to be set after SetupCluster. Camera, transition root and cluster are
	/// shown in that order, and the exit button starts hidden.
	/// </summary>
	void ActivateTransition(Transform transition)
	{
        SetupCluster();
		isActivated = true;
        NGUITools.SetActiveSelf(camera.gameObject, true);
		NGUITools.SetActiveSelf(transition.gameObject, true);
		NGUITools.SetActiveSelf(clusterToUse.gameObject, true);
		
        if (clusterToUse.machineFeatureInfo != null)
            clusterToUse.machineFeatureInfo.SetUp();
		
		clusterToUse.ShowExitButton(false);
	}

    public void ShowTransitionInfo()
    {
		if (!wasInit)
		{
			init();
		}
		
        // This is the same activation as a level load, except that the exit button is shown
        // afterwards.
        ActivateTransition(menuToGameTransition);
		clusterToUse.ShowExitButton(true);
    }

    void OnLevelLoadingSoon(Notification n)
    {
		if (!wasInit)
		{
			init();
		}
		
        SetupCluster();

        // A notification without data sets up the tweened-logo layout; any data selects the
        // machine-to-machine layout.
        if (n.data == null)
            clusterToUse.SetupForTweenedLogo();
        else
            clusterToUse.SetupForMachineToMachine();
		
        ActivateTransition(menuToGameTransition);
    }

    void OnMenuLoadingSoon(Notification n)
    {
		if (!wasInit)
		{
			init();
		}
        ActivateTransition(gameToMenuTransition);
    }

    void OnOtherLevelLoadingSoon(Notification n)
    {
		if (!wasInit)
		{
			init();
		}
        ActivateTransition(otherTransition);
    }

    void OnLevelWasLoaded()
    {
        if (!isActivated) { return; }
    }

    // for animator
    void TransitionFinished()
    {
        isActivated = false;
    }
	
	/// <summary>
	/// Hides every assigned transition root and both clusters, but leaves isActivated and the
	/// camera as they are.
	/// </summary>
	public void DeactivateAllTransitions()
	{
        SetupCluster();
		
	    if (gameToMenuTransition)
			NGUITools.SetActiveSelf(gameToMenuTransition.gameObject, false);
		if (menuToGameTransition)
			NGUITools.SetActiveSelf(menuToGameTransition.gameObject, false);
		if (gameToGameTransition)
			NGUITools.SetActiveSelf(gameToGameTransition.gameObject, false);
        if (otherTransition)
            NGUITools.SetActiveSelf(otherTransition.gameObject, false);
		
		if (portraitMachineStatsCluster) NGUITools.SetActive(portraitMachineStatsCluster.gameObject, false);
		if (machineStatsCluster) NGUITools.SetActive(machineStatsCluster.gameObject, false);
	}
}
