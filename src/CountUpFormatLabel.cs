/*
 * Animates a UILabel's number from a start value to a target value with a GoKit tween, drawing
 * each frame as prefix, formatted number and suffix. SetText waits startDelay in a coroutine, then
 * LabelScoreCounter tweens the float property mStartValue toward the target and writes it to the
 * label on every update. The two-argument SetText first stops this component's coroutines, kills
 * tweens targeting the GameObject and resets the start value. OnEnable either starts the count or
 * writes the target at once.
 */
using UnityEngine;
using System.Collections;

public class CountUpFormatLabel : MonoBehaviour
{
#region Inspector
    [SerializeField] private UILabel 	uiLabel;
    public float 						startDelay;
    public decimal 						startValue;
    public decimal 						targetValue;
    public bool 						disableAfterFinished;
    [SerializeField] private bool 		countUpOnEnable = true;
    public float 						countDuration = 2;
    public string 						prefixString = "";
    public string 						formatString = "";
    public string						suffixString = "";
    public GoEaseType 					easeType = GoEaseType.ExpoInOut;
#endregion

    /// <summary>
    /// Resolves the label lazily: the serialized reference, then an existing UILabel on this
    /// GameObject, then a newly added one, so callers never receive null.
    /// </summary>
    public UILabel UiLabel
    {
        get
        {
            if (uiLabel == null)
            {
                uiLabel = gameObject.GetComponent<UILabel>();

                if (uiLabel == null)
                {
                    uiLabel = gameObject.AddComponent<UILabel>();
                }
            }

            return uiLabel;
        }
    }

    // We added a mStartValue variable just to make the tween magic work with non-floats
    public  float mStartValue { get; set; }

    IEnumerator waitSetText (decimal val)
    {
        yield return new WaitForSeconds (startDelay);

        LabelScoreCounter (val);
    }

    /// <summary>
    /// Does not reset mStartValue, so the tween starts from wherever the previous count left it.
    /// </summary>
    public void SetText (decimal val)
    {
        StartCoroutine (waitSetText (val));
    }

    public void SetText (decimal target, decimal newStartValue)
    {
        StopAllCoroutines();
        Go.killAllTweensWithTarget(gameObject);

        UpdateCoinLabel(newStartValue);
        startValue = newStartValue;
        // The tween drives this property, so it must match the value just shown or the first
        // update would jump.
        mStartValue = (float) newStartValue;

        StartCoroutine (waitSetText (target));
    }

    void UpdateCoinLabel (decimal startValue)
    {
        UiLabel.text = prefixString + startValue.ToString(formatString) + suffixString;
    }

    void LabelScoreCounter (decimal targetValue)
    {
        // The tween looks the property up by the name string, so renaming mStartValue breaks the
        // animation.
        GoTweenConfig scoreConfig = new GoTweenConfig ()
            .floatProp ("mStartValue", (float) targetValue)
            .setEaseType (easeType)
            .onUpdate ( animUpdate => {
                UpdateCoinLabel((decimal)mStartValue);
            })
        .onComplete ( animComplete => {
                // Writes the exact decimal on completion, since values that large lose digits
                // through float, e.g. 123456789.01 becomes 123456792.
                UpdateCoinLabel(targetValue);
        });

        Go.to (this, countDuration, scoreConfig);
    }

    public void OnEnable ()
    {
        if (countUpOnEnable)
        {
            SetText (targetValue);
        }
        else
        {
            // Shows the final value with no animation.
            UiLabel.text = prefixString + targetValue.ToString(formatString) + suffixString;
        }
    }
}
