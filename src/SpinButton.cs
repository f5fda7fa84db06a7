/*
 * Drives the spin button. A click is passed to ReelsManager unless the machine's next token is a
 * free spin. The button's enabled state and label follow OnSpinStateChanged notifications, which
 * read the current spin state from ReelsManager. Set2xReward only raises a flag. The pending
 * reward is delivered on the next resume from pause: the rewarded-video callback runs and the
 * label reads "2X" until the next state change rewrites it.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class SpinButton : MonoBehaviour
{
    public UILabel spinLabel;

    private UIButton button;
    private bool set2xVideoReward = false;

    void Awake()
    {
        button = gameObject.GetComponent(typeof(UIButton)) as UIButton;
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStateChanged");
    }

    void OnApplicationPause(bool pauseState)
    {
        // Acts only on resume (pauseState false) with a pending reward, and the flag is cleared,
        // so each Set2xReward call is delivered once.
        if (!pauseState && set2xVideoReward)
        {
            if (AdsWrapper.RewardedVideosCallback != null)
                AdsWrapper.RewardedVideosCallback();
            // This text is set directly without localization and stays until OnSpinStateChanged
            // next writes the label.
            spinLabel.text = "2X";
            set2xVideoReward = false;
        }
    }
    
    void Start()
    {
        spinLabel.text = Localization.Localize("spin!");
    }

    void OnClick()
    {
        // A free spin cannot be started by pressing the button; the press is only logged, as an
        // error in the editor and as a plain message on devices.
        if (SlotsEngine.Instance.machine.NextToken() == SlotMachine.SpinType.FREESPIN)
        {
            if (Application.isEditor)
            {
                Debug.LogError("Not allowing Spin (PRESSED WHEN NEXT TOKEN IS FREESPIN).. " + SlotsEngine.Instance.machine.NextToken().ToString());
            }
            else
            {
                Debug.Log("Not allowing Spin (PRESSED WHEN NEXT TOKEN IS FREESPIN).. " + SlotsEngine.Instance.machine.NextToken().ToString());
            }
        }
        else
        {
            ReelsManager.Instance.SpinButtonPressed();
        }
    }

    // Notification functions
    void OnSpinStateChanged(Notification notification = null)
    {
        // Get the spin state
        ReelsManager.SpinState spinState = (ReelsManager.Instance.GetSpinState());
        // Starting from the current label means the Windup and tumbler cases keep their text. That
        // text is still passed through Localize at the end.
        string spinButtonText = spinLabel.text;
        
        switch (spinState){
        case ReelsManager.SpinState.Spin:
            // In this state non-tumbler machines let the button act as a stop control, while
            // tumbler machines disable it.
            if (!ReelsManager.Instance.isTumbler)
            {
                spinButtonText = "stop";
                button.isEnabled = true;
            }
            else
            {
                button.isEnabled = false;
            }
            break;
        case ReelsManager.SpinState.EndOfSpin:
            if (!ReelsManager.Instance.isTumbler)
            {
                spinButtonText = "stop";
                button.isEnabled = true;
            }
            else
            {
                button.isEnabled = false;
            }
            break;
        case ReelsManager.SpinState.Windup:
            button.isEnabled = false;
            break;
        default:
            spinButtonText = "spin!";
            // In any other state the button reads "spin!" and is enabled unless the next token is
            // a respin.
            button.isEnabled = (SlotsEngine.Instance.machine.NextToken() != SlotMachine.SpinType.RESPIN);
            break;
        }

        spinLabel.text = Localization.Localize(spinButtonText);
    }

    public void Set2xReward()
    {
        set2xVideoReward = true;
        Debug.Log("GB: Show2xLabel");
    }
}
