using UnityEngine;

public class FlyingCoin : MonoBehaviour
{
    public UISprite sprite;
    public ChangeFlatChipColor chipColorChanger;         //if using flat chips and chips can be random colors

    GeneralCoinStack mGeneralCoinStack;

    public void Init(GeneralCoinStack generalCoinStack)
    {
        mGeneralCoinStack = generalCoinStack;
    }

    public void SetupEnter(TweenPosition.Method tweenType, float fallIntervalTime, bool chipColorChange, int index)
    {
        sprite.depth = mGeneralCoinStack.baseDepth + index;

        if (chipColorChange && chipColorChanger != null)        //if using FlatChips, spin to random color
            chipColorChanger.ChangeColor(Random.Range(0, 6));

        float firstIndexScale = (float)index / mGeneralCoinStack.numberOfCoins;          //how far in is this coin
        float stackXOffset = mGeneralCoinStack.randomX * (1 - firstIndexScale);          //narrow column of coins near top, wider at bottom
        Vector3 temp = transform.localPosition;
        temp.x = Random.Range(-stackXOffset, stackXOffset + 1) + mGeneralCoinStack.fallStartOffset.x;   //fall in with offset and randomness
        temp.y += (index * mGeneralCoinStack.coinSpacing) + mGeneralCoinStack.fallStartOffset.y;
        transform.localPosition = temp;

        //fall to final resting place
        Vector3 fallToPosition = new Vector3(transform.localPosition.x, index * mGeneralCoinStack.coinSpacing, transform.localPosition.z);
        float delayTime = ((index + 1) * fallIntervalTime) + Random.Range(0.01f, 0.05f);

        TweenPosition tweenPosition = TweenPosition.Begin(gameObject, mGeneralCoinStack.fallTime, fallToPosition);
        tweenPosition.method = tweenType;
        tweenPosition.delay = delayTime;
        tweenPosition.ignoreTimeScale = false;
        tweenPosition.callWhenFinished = string.Empty;
    }

    public void SetupExit(TweenPosition.Method tweenType, int index)
    {
        //set all the flying coins to fly off.  They have already landed
        float cashOutVariance = mGeneralCoinStack.flyTime + Random.Range(-0.1f, 0.1f);
        Vector3 finalPosition = transform.parent.InverseTransformPoint(mGeneralCoinStack.cashOutTarget.position);

        TweenPosition tweenPosition = TweenPosition.Begin(gameObject, cashOutVariance, finalPosition);
        tweenPosition.method = tweenType;
        tweenPosition.delay = mGeneralCoinStack.cashOutDelay + ((mGeneralCoinStack.numberOfCoins - index) / (mGeneralCoinStack.CashOutSpeed * mGeneralCoinStack.numberOfCoins) + Random.Range(0f, 0.06f));
        tweenPosition.callWhenFinished = "OnTweenComplete";
        tweenPosition.ignoreTimeScale = false;
        tweenPosition.eventReceiver = gameObject;
    }

    void OnTweenComplete()
    {
        mGeneralCoinStack.PlayEffect();
        NGUITools.SetActive(gameObject, false);
    }

    void CleanTweens(GameObject coinObject)  //remove all tweens from our object
    {
        UITweener[] tweens = coinObject.GetComponents<UITweener>();
        for (int i = 0; i < tweens.Length; ++i)
        {
            Destroy(tweens[i]);
        }
    }
}
