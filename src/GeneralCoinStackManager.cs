using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class GeneralCoinStackManager : MonoBehaviour
{
    public float defaultCoins;                              //if we pre-load a 1st frame number of coins for game play (Mega Memories)

    //audio
    public AudioClip coinEndSound;                //plays when the coins have finished hitting the ground

    // coins
    public GeneralCoinStack[] coinStacks;

    public int minAmt = 25;   //we check for overflows and other issues here.  You may need to tweak these
    public int maxAmt = 48;
    public float stackVariance = 5f;

    //sparkles     
    public float particleStrength = 10f;            //particle emissionRate multiplier
    public ParticleSystem sparkles;

    //glow
    public GameObject coinGlow;
    public GameObject buttonGlow;

    public UIPanel parentPanel;
    public bool disableParentPanelWhenFinished;

    float coinStackGroundHitDelay;
    float coinStackLastCoinDelay;
    bool keepDefaultCoins;

    public GameObject SendCoinReachedEventTo;

    private bool firstStackReachedDestination;

    private bool initializedCoinPool;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
        if (!initializedCoinPool) InitializeCoinPool();
    }

    void InitializeCoinPool()
    {
        for (int i = 0 ; i < coinStacks.Length ; i++)
        {
            coinStacks[i].CreatePool();
            initializedCoinPool = true;
        }
    }

    void Start()
    {
        if (sparkles != null)
        {
            sparkles.Stop();
        }
        if (defaultCoins > 0)
        {
            PlayDefaultStackAnimation();
        }
    }

    public void PlayDefaultStackAnimation()
    {
        if (!initializedCoinPool) InitializeCoinPool();
        CancelInvoke();

        keepDefaultCoins = true;
        BuildStacks((decimal)defaultCoins, 1.7f);
        keepDefaultCoins = false;
    }

    public void PlayStackAnimation(decimal amt)
    {
        if (!initializedCoinPool) InitializeCoinPool();
        BuildStacks(amt, 1f);
        Invoke("CashOutStacks", 1.4f);          //wait for coins to fall, then wait another beat
    }

    public void CancelAutoCashOut()
    {
        StartCoroutine(CancelAutoCashOutDelayed());
    }
    
    IEnumerator CancelAutoCashOutDelayed()
    {
        yield return null;
        CancelInvoke();
    }

    void BuildStacks(decimal creditsAmount, float glowStrength)
    {
        if (sparkles != null)
        {
            sparkles.Clear();
            sparkles.Play();
        }

        CancelInvoke();

        float stackScaler = 0.04f;       //to make it a little eaiser to read and manage, also replcaing kZMmAmt = 100.0f / CurrencyManager.DisplayDenomination; 
        float creditsMod = (float)creditsAmount;
        creditsMod *= stackScaler;

        creditsMod = Mathf.Max(creditsMod, minAmt) * stackScaler;

        coinStackGroundHitDelay = 320f;   //just a high number
        coinStackLastCoinDelay = 0f;

        for (int i = 0 ; i < coinStacks.Length ; i++)
        {
            if (!keepDefaultCoins)
            {
                float stm = (float)(coinStacks.Length - i) / (0f + coinStacks.Length);
                int stackAmount = (int)Mathf.Clamp((creditsMod * (stm * stackVariance)), 0, 2000000000f);
                if (stackAmount > maxAmt)   //don't overflow the available coins
                    stackAmount = Mathf.Clamp(stackAmount, 1, maxAmt - Random.Range(1, 6));     //just stop it somewhere random below max, no need for an exact dollar limit

                coinStacks[i].numberOfCoins = stackAmount;
            }

            // fetch the time when the first stack is going to reach the ground - to play the 'ground hit' sound
            if (coinStackGroundHitDelay > coinStacks[i].cashOutDelay + coinStacks[i].fallTime)
                coinStackGroundHitDelay = coinStacks[i].cashOutDelay + coinStacks[i].fallTime;

            // find the time of the last coin in last stack before it reaches the destination - to stop the 'ground hit' sound
            if (coinStackLastCoinDelay < coinStacks[i].cashOutDelay + coinStacks[i].fallTime)
                coinStackLastCoinDelay = (coinStacks[i].cashOutDelay + coinStacks[i].fallTime) +
                                         // the time that the last coin in the stack is going to reach the ground
                                         ((0.02f * coinStacks[i].numberOfCoins))
                                         // remove a bit - to be adjusted when the animation is finalized
                                         - 0.2f;

            coinStacks[i].Init();
        }
        SetCoinGlow(glowStrength);

        if (buttonGlow)
        {
            buttonGlow.SendMessage("GlowOn", SendMessageOptions.DontRequireReceiver);
        }

        // Check and play the ground hit sound
        if (audio)
        {
            CancelInvoke("PlayGroundHitSound");
            CancelInvoke("StopSound");

            // Make sure there is no looping ground hit sounds before starting a new one
            audio.Stop();

            // schedule to play the sound
            Invoke("PlayGroundHitSound", coinStackGroundHitDelay);

            // schedule to stop the sound - to prevent the sound from playing in a loop when
            // the wager is low
            Invoke("StopSound", coinStackLastCoinDelay);
        }    	
    }
    bool isQuitting;

    public void BuildStacks1()
    {
        BuildStacks(400.0m, 0.5f);
    }

    public void BuildStacks2()
    {
        BuildStacks(700.0m, 1f);
    }

    public void BuildStacks3()
    {
        BuildStacks(1000.0m, 1.5f);
    }

    public void BuildStacks4()
    {
        BuildStacks(1500.0m, 1.7f);
    }

    public void BuildStacks5()
    {
        BuildStacks(2200.0m, 1.9f);
    }

    public void BuildStacks6()
    {
        BuildStacks(3500.0m, 2.4f);
    }

    //lets set it up in the inspector so we can just call these by sending a single int
    public void BuildStacksPreset(int num)
    {
        Invoke("BuildStacks" + num, 0);
    }

    public void CashOutStacks()
    {
        if (sparkles)
        {
            sparkles.Stop();
        }
        float longestDelay = 0f;

        for (int i = 0 ; i < coinStacks.Length ; i++)
        {
            if (coinStacks[i].flyTime > longestDelay)
                longestDelay = coinStacks[i].flyTime + 0.25f;

            coinStacks[i].CashOut();
        }

        if (disableParentPanelWhenFinished) Invoke("DisableParentPanel", longestDelay + 1f);    //might need delay longer than anims to disable, just to make sure they play all the way through

        if (coinGlow)
        {
            SetCoinGlow(0.001f);
        }

        if (sparkles)
        {
            sparkles.Stop();
        }

        firstStackReachedDestination = false;
    }

    void OnSpinStarted()
    {
        CashOutStacks();
    }

    public void ClearStacks()
    {
        for (int i = 0 ; i < coinStacks.Length ; i++)
        {
            coinStacks[i].Clear();
        }

        if (coinGlow)
        {
            SetCoinGlow(0.001f);
        }

        if (sparkles)
        {
            sparkles.Stop();
            sparkles.Clear();
        }
    }

    public void FirstCoinInAStackReachedDestination()
    {
        if (!firstStackReachedDestination)
        {
            firstStackReachedDestination = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        }
    }

    void SetCoinGlow(float strength)
    {
        if (coinGlow)
        {
            coinGlow.transform.localScale = new Vector3(0.001f, 0.001f, 1);
            TweenScale tweenScale = TweenScale.Begin(coinGlow, 0.8f, new Vector3(strength, strength, 1));
            tweenScale.delay = 0.45f;

            Vector3 temp = coinGlow.transform.localPosition;
            temp.y = coinStacks[2].fallStartOffset.y + 32;                  // correction for better placement.  If we pre-placed, this wouldn't be reset
            coinGlow.transform.localPosition = temp;

            TweenPosition tweenPosition = TweenPosition.Begin(coinGlow, coinStacks[2].fallTime + 0.3f, new Vector3(0, coinGlow.transform.localPosition.y - coinStacks[0].fallStartOffset.y + (strength * 15), 0));
            tweenPosition.method = TweenPosition.Method.EaseIn;
        }

        if (!keepDefaultCoins && sparkles != null)
        {
            sparkles.emissionRate = strength * particleStrength;
        }
    }

    void DisableParentPanel()
    {
        if (parentPanel)
        {
            NGUITools.SetActive(parentPanel.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(transform.parent.gameObject, false);
        }
    }

    void PlayGroundHitSound()
    {
        if (isQuitting)
            return;

        if (SoundStateManager.isSoundEnabled)
            audio.Play();
    }
    //AudioSource.PlayClipAtPoint doesn't accept looping clips, so the looping sound is stopped here
    void StopSound()
    {
        if (audio.isPlaying)
            audio.Stop();
        if (!isQuitting && SoundStateManager.isSoundEnabled)
            AudioSource.PlayClipAtPoint(coinEndSound, transform.position);

    }

    public void ChangeCashOutTarget(Transform target, bool delayOneFrame = false)
    {
        if (!delayOneFrame)
        {
            foreach (GeneralCoinStack gcs in coinStacks)
            {
                gcs.ChangeCashOutTarget(target);
            }
        }
        else
        {
            StartCoroutine(ChangeCashOutTargetDelayed(target));
        }
    }

    IEnumerator ChangeCashOutTargetDelayed(Transform target)
    {
        yield return null;
        foreach (GeneralCoinStack gcs in coinStacks)
        {
            gcs.ChangeCashOutTarget(target);
        }
    }
    
    public void ResetToDefaultPosition()
    {
        foreach (GeneralCoinStack gcs in coinStacks)
        {
            gcs.ResetToDefaultPosition();
        }
    }

    void OnApplicationQuit()
    {
        isQuitting = true;
        CancelInvoke();
    }

}
