using UnityEngine;

public class GeneralCoinStack : MonoBehaviour
{
    public int numberOfCoins = 15;                          //changable as we play.  This is what we are looking for
    public int baseDepth = 16;                              //set to where we living.  usig atlas files so layers don't matter
    public float coinSpacing = 8f;                          //how far apart we lay each coin
    public float cashOutDelay = 0f;                         //stagger the start of tweens

    [System.NonSerialized]
    GoEaseType fallInTweenType;

    public float CashOutSpeed = 5f;                        //how fast each coin tweens

    public float flyTime = 0.8f;
    public float fallTime = 1f;
    public float fallInterval = 0.05f;

    public Vector3 fallStartOffset = new Vector3(0f, 400f, 0f);

    public int randomX = 3;                                 //NGUI pixel units

    public FlyingCoin[] coins;

    public GameObject coinPrefab;

    public Transform cashOutTarget;

    public ParticleSystem coinCollectedParticle;

    public bool chipColorChange;
    int chipColorIndex;

    int coinStackIndex = 1;
    float fallIntervalTime;
    bool ready;
    bool cashOutASAP;

    GeneralCoinStackManager GCSM;

    GameObject myCashOutTarget;
    Transform originalCashOutTargetPosition;

    bool firstCoinReachedDestination;

    GameObject mCoinPrefab
    {
        get
        {
            if (coinPrefab == null)
            {
                coinPrefab = App.StoreConfig.CurrencyTheme.GetCurrencyStackPrefab().gameObject;
            }
            return coinPrefab;
        }
    }


    bool initialized;

    void Awake()
    {
        if (!initialized) CreatePool();
    }

    void Start()
    {
        CheckCashOutTarget();
    }

    void OnEnable()
    {
        CheckCashOutTarget();
    }

    void CheckCashOutTarget()
    {
        if (myCashOutTarget != null) return;      //already cloned on an earlier enable

        //if we don't have a cash out target assigned, try to find it via particle
        if (cashOutTarget == null)
        {
            GameObject cashoutParticle = GameObject.FindGameObjectWithTag("CoinDestinationParticle");
            if (cashoutParticle)
            {
                cashOutTarget = cashoutParticle.transform;
                myCashOutTarget = NGUITools.AddChild(cashOutTarget.parent.gameObject);
                myCashOutTarget.transform.localPosition = cashOutTarget.transform.localPosition;
                myCashOutTarget.transform.position = new Vector3(cashOutTarget.transform.position.x, myCashOutTarget.transform.position.y, transform.position.z);
                myCashOutTarget.name = cashOutTarget.name + " clone";
                NGUITools.SetActive(myCashOutTarget, false);
                cashOutTarget = myCashOutTarget.transform;
                originalCashOutTargetPosition = myCashOutTarget.transform;
            }
        }
        else                            // SetCashTarget  We don't use particles
        {
            myCashOutTarget = NGUITools.AddChild(cashOutTarget.parent.gameObject);
            myCashOutTarget.transform.localPosition = cashOutTarget.transform.localPosition;
            myCashOutTarget.transform.position = new Vector3(cashOutTarget.transform.position.x, myCashOutTarget.transform.position.y, transform.position.z);
            myCashOutTarget.name = cashOutTarget.name + " clone";
            NGUITools.SetActive(myCashOutTarget, false);
            cashOutTarget = myCashOutTarget.transform;
            originalCashOutTargetPosition = myCashOutTarget.transform;
        }
        if (cashOutTarget != null)
            cashOutTarget.localScale = mCoinPrefab.transform.localScale * 0.7f;
    }
    public void CreatePool()
    {
        if (gameObject.transform.childCount > 0)      //this only applies when the sprites are pre-placed.  I think its rare and for debug only
        {
            GCSM = NGUITools.FindInParents<GeneralCoinStackManager>(gameObject);
            for (int childCount = 0 ; childCount < gameObject.transform.childCount ; childCount++)
            {
                coins[childCount] = gameObject.transform.GetChild(childCount).GetComponent<FlyingCoin>();
                coins[childCount].Init(this);
            }
            initialized = true;
        }
        else
        {
            GCSM = NGUITools.FindInParents<GeneralCoinStackManager>(gameObject);

            if (coinCollectedParticle == null)
                coinCollectedParticle = MonoSingleton<GameControlUI>.Instance.scoreParticle;

            coins = new FlyingCoin[GCSM.maxAmt];           //make a pool of potential coins
            for (int i = 0 ; i < coins.Length ; i++)
            {
                GameObject newCoin = NGUITools.AddChild(gameObject, mCoinPrefab);
                coins[i] = newCoin.GetComponent<FlyingCoin>();
                coins[i].Init(this);
            }
            initialized = true;
        }
    }

    public void Init()    //init is called from the coin manager
    {
        cashOutASAP = false;
        if (!initialized) CreatePool();

        //setup the first column of coins to the active coin count
        for (int i = 0 ; i < numberOfCoins ; i++)
        {
            fallIntervalTime = fallInterval / numberOfCoins;
            NGUITools.SetActive(coins[i].gameObject, true);
            coins[i].transform.localScale = mCoinPrefab.transform.localScale;     // make sure we have the right scale
            coins[i].SetupEnter(TweenPosition.Method.Linear, fallIntervalTime, chipColorChange, i);
        }

        //disable the rest not needed
        for (int i = numberOfCoins ; i < coins.Length ; i++)
        {
            NGUITools.SetActive(coins[i].gameObject, false);
        }
        ready = true;
    }

    void Update()
    {
        if (cashOutASAP && ready)
        {
            cashOutASAP = false;
            CashOut();
        }
    }

    public void CashOut()
    {
        if (!ready)
        {
            cashOutASAP = true;
            return;
        }

        firstCoinReachedDestination = false;

        //set all the flying coins to fly off.  They have already landed
        for (int i = 0 ; i < numberOfCoins ; i++)
        {
            if (coins[i] == null)
            {
                Debug.LogWarning("GeneralCoinStack has flying coins missing in the coin array. Repairing Coin Pool -- QX");
                CreatePool();
            }

            coins[i].SetupExit(TweenPosition.Method.EaseIn, i);
        }
        ready = false;

        if (GCSM != null && GCSM.sparkles)
        {
            GCSM.sparkles.Stop();
        }

    }

    public void Clear()
    {
        for (int i = 0 ; i < coins.Length ; i++)
        {
            NGUITools.SetActive(coins[i].gameObject, false);
        }
    }

    public void PlayEffect()
    {
        if (coinCollectedParticle)
            coinCollectedParticle.Play();

        GCSM.FirstCoinInAStackReachedDestination();
    }

    public void ChangeCashOutTarget(Transform newTarget)
    {
        cashOutTarget = newTarget;
    }

    public void ResetToDefaultPosition()
    {
        cashOutTarget = originalCashOutTargetPosition;
    }

    public void OnCollectBonusReady()
    {
        if (GCSM.sparkles)
        {
            GCSM.sparkles.Play();
        }
        Init();
    }
}
