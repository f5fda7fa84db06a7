/*
 * Runs the level-up popup. On enable it resets visuals, plays the level-up sound and starts the
 * window tweens, then shows the rewards cluster after a delay. The collect button grants the
 * cluster's current reward once and reverses the tweens. It then closes the popup either by a
 * timed Deactivate or, when alternateCloseAnimation is set, by a flare, background-scale and flash
 * sequence that ends in Deactivate. Disabling the popup may open the Facebook share popup.
 */
using UnityEngine;

public class LevelupPopup : MonoBehaviour
{
    [SerializeField]
    private UILabel levelLabel;
    [SerializeField]
    private ScaledUpsell UpsellTrio;
    [SerializeField]
    private LevelUpRewardCluster rewardsCluster;
    [SerializeField]
    private UITweener windowScaleTween; 
    [SerializeField]
    private UITweener windowBGFadeTween; 
    [SerializeField]
    private UIButton collectButton;
    [SerializeField]
    private ParticleSystem particles;
    [SerializeField]
    private float rewardsClusterDelay = 0.5f;
    public bool alternateCloseAnimation = false;
    public TweenScale backgroundScale;
    public UISprite backgroundSprite;
    public GameObject rewardClusterGroup;
    public GameObject starGroup;
    public GameObject bannerGroup;
    public ParticleSystem[] flareTrail;
    public ParticleSystem flashOut;
    private bool collected = false;
    
    private void OnEnable()
    {
        ResetCloseAnimation();

        MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.rewards.levelUp);

        if(rewardsCluster)
        {
            NGUITools.SetActive(rewardsCluster.gameObject, false);
            // Clears every pending Invoke on this component, including a Deactivate or PlayFlash
            // left from an earlier showing, before scheduling the cluster.
            CancelInvoke();
            Invoke("ShowRewardsCluster", rewardsClusterDelay);
        }
        
        if(particles)
        {
            particles.Stop();
            particles.Clear();
        }
        
        if(windowScaleTween)
        {
            windowScaleTween.Reset();
            windowScaleTween.Play(true);
        }
        
        if(windowBGFadeTween)
        {
            windowBGFadeTween.Reset();
            windowBGFadeTween.Play(true);
        }
        
        // Reset on each opening so that the collect button works once per showing.
        collected = false;
        if(collectButton)
        {
            collectButton.isEnabled = true;
        }
        
        // Show the new unlocked location this level up gives access to
        if(SlotsApp.Data.IsNewMachineUnlocked(App.Player.level) != null)
        {
            SlotsApp.Data.AddNewlyUnlockedLocations(SlotsApp.Data.IsNewMachineUnlocked(App.Player.level));
        }
    }

    private void Awake()
    {    
        if(UpsellTrio != null)
        {
            // A purchase click in the upsell closes this popup through
            // HandleUpsellTrioPurchaseClicked.
            UpsellTrio.PurchaseClicked += this.HandleUpsellTrioPurchaseClicked;
        }
        
        levelLabel.text = App.Player.level.ToString();
        
        if(collectButton)
        {
            UIEventListener.Get(collectButton.gameObject).onClick += onCollectButtonClicked;
        }
    }
    
    private void HandleOmniPurchaseTableInitialized(object sender, System.EventArgs e)
    {
        Initialize();
    }
    
    private void HandleUpsellTrioPurchaseClicked(object sender, System.EventArgs e)
    {
        NGUITools.SetActive(this.gameObject, false);
    }
    
    void Update() 
    {
        // Refreshed every frame so that the label follows the player's level while the popup is
        // open.
        levelLabel.text = App.Player.level.ToString();
    }
    
    private void Initialize()
    {
        levelLabel.text = App.Player.level.ToString();
    }
    
    private void ShowRewardsCluster()
    {
        NGUITools.SetActive(rewardsCluster.gameObject, true);
        rewardsCluster.Init();
    }
    
    private void onCollectButtonClicked(GameObject sender)
    {
        // Repeat clicks return here, so the reward is granted only on the first click after each
        // enable.
        if(collected)
        {
            return;
        }
        collected = true;
        
        if(rewardsCluster)
        {
            rewardsCluster.CashOutStacks();
        }
        
        if(windowScaleTween && !alternateCloseAnimation)
        {
            // Plays the open tween backward; the alternate close animation skips this scale
            // reverse.
            windowScaleTween.Play(false);
        }
        
        if(windowBGFadeTween)
        {
            windowBGFadeTween.Play(false);
        }
        
        PlayerScore scoreForAdding = PlayerScore.Instance;
        
        if(rewardsCluster)
        {
            // The last argument is true only when the cluster is not showing coin stacks.
            bool animTime = !rewardsCluster.IsShowingCoinStacks;
            scoreForAdding.AddCredits( rewardsCluster.currentReward, 1.3f, false, animTime );
        }

        if(particles)
        {
            particles.Stop();
        }
        
        // This path reads windowScaleTween.duration, so windowScaleTween must be assigned. It runs
        // only when there is no coin stack manager and the alternate animation is off.
        if((rewardsCluster == null || rewardsCluster.coinStackManager == null) && !alternateCloseAnimation)
        {
            CancelInvoke("Deactivate");
            Invoke("Deactivate", windowScaleTween.duration);
        }
        
        DoCloseAnimation();
    }
    
    private void Deactivate()
    {
        NGUITools.SetActive(this.gameObject, false);
    }
    
    private void OnDisable()
    {
        // Runs however the popup is hidden, including through the upsell handler, so every close
        // can lead to the share popup.
        if(rewardsCluster != null)
        {
            NGUITools.SetActive(rewardsCluster.gameObject, false);
        }

        // if the player has unlocked sharing and it's available on device, pop the share dialog
        if(FeatureLocker.IsFeatureUnlocked("FACEBOOK", 7))
        {
            if(FacebookPlugin.CanShareDialog())
            {
                ShareViralPopup.Mode = "facebook";
                ConnectionlessPopupManager.EnableWindow<ShareViralPopup>();
            }
        }           
    }    
    
    private void ResetCloseAnimation()
    {
        // Restores the star group, banner and background sprite that the alternate close sequence
        // hides.
        if(alternateCloseAnimation)
        {
            if(starGroup)
                NGUITools.SetActive(starGroup, true);
            if(bannerGroup)
                NGUITools.SetActive(bannerGroup, true);
            backgroundSprite.enabled = true;
        }
    }    
    
    private void DoCloseAnimation()
    {
        if(!alternateCloseAnimation)
            return;
            
        for(int i = 0; i < flareTrail.Length; i++)
            flareTrail[i].Play(true);
        
        if(bannerGroup)
            NGUITools.SetActive(bannerGroup, false);
        NGUITools.SetActive(rewardClusterGroup, false);
        backgroundScale.Play(true);
        // Cancels all pending invokes, including ShowRewardsCluster if it has not run yet. It then
        // schedules PlayFlash for when the background scale tween ends.
        CancelInvoke();
        Invoke("PlayFlash", backgroundScale.delay + backgroundScale.duration);
    }
    
    private void PlayFlash()
    {
        backgroundSprite.enabled = false;
        flashOut.Emit(1);
        if(starGroup)
            NGUITools.SetActive(starGroup, false);
        CancelInvoke();
        // Deactivate waits for the single flash particle's lifetime plus 0.1 seconds.
        Invoke("Deactivate", flashOut.startLifetime + 0.1f);
    }
}
