using UnityEngine;

[RequireComponent(typeof(GeneralCoinStackManager))]
public class ItemViewCoins : ItemView
{
    const int DEFAULT_PACKAGE = -1;
    GeneralCoinStackManager coinStackManager;

    void Awake()
    {
        coinStackManager = gameObject.GetComponent<GeneralCoinStackManager>();
    }
    
    public override void PlayPresetEffect(int packageNumber)
    {
        base.PlayPresetEffect(packageNumber);
        if (packageNumber == DEFAULT_PACKAGE)
        {
            //this is called when the actual sale prizes are displayed as a default in case they pick Fuzzy Friends
            coinStackManager.BuildStacksPreset(2);
        }
        else
        {
            coinStackManager.BuildStacksPreset(Mathf.Clamp(packageNumber, 1, 6));
        }
    }

    public override void PlayerCollected()
    {
        coinStackManager.CashOutStacks();
    }
}
