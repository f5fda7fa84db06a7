/*
 * Animates the attached UISlider between two values with iTween, feeding each interpolated value
 * into the slider through a named callback.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UISlider))]
public class TweenSlider : MonoBehaviour
{
    public bool ignoreTimeScale = false;
    private UISlider _Slider;
    public iTween.EaseType easeType = iTween.EaseType.easeInExpo;

    private UISlider Slider
    {
        get
        {
            if (null == _Slider)
            {
                _Slider = gameObject.GetComponent<UISlider>();
            }
            return _Slider;
        }
    }

    /// <summary>
    /// iTween calls methods by name, so UpdateTotalSpent and OnComplete must keep matching the
    /// strings below.
    /// </summary>
    public void DoTweenSlider(float start, float final, float time)
    {
        float delayTime = 0f;

        Hashtable args = new Hashtable();
        args.Add("from", start);
        args.Add("to", final);
        args.Add("time", time);
        args.Add("easetype", easeType);
        args.Add("ignoretimescale", ignoreTimeScale);
        args.Add("onupdate", "UpdateTotalSpent");
        args.Add("onupdateparams", delayTime);
        args.Add("oncomplete", "OnComplete");
        iTween.ValueTo(gameObject, args);
    }

    void OnComplete()
    {
        // Stops every iTween running on this GameObject, not just this tween.
        iTween.Stop(gameObject);
    }

    void UpdateTotalSpent(float val)
    {
        // The value is floored at 0.01, so the slider never looks fully empty, even when a tween
        // starts from 0.
        Slider.sliderValue = Mathf.Max(val, 0.01f);
    }
}
