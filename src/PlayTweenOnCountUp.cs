/*
 * Replays the attached tweener each time the linked count-up label raises its count-up event. The
 * listener is added on enable and removed on disable, so only an active object reacts.
 */
using UnityEngine;
using Com.EpixCode.Util.Events.EpixEvents;

[RequireComponent(typeof(UITweener))] 
public class PlayTweenOnCountUp : MonoBehaviour
{
    private UITweener tweener;
    public CountUpLabel countUpLabel;

    void Awake()
    {
        tweener = gameObject.GetComponent<UITweener>();
        NotificationCenter.DefaultCenter.AddObserver(this,"OnPlayerWin");
    }

    void OnEnable()
    {
        gameObject.AddEventListener("OnCountUp", countUpLabel.gameObject, OnCountUp);
    }

    void OnDisable()
    {
        if (countUpLabel.gameObject)
        {
            gameObject.RemoveEventListener("OnCountUp", countUpLabel.gameObject, OnCountUp);
        }
    }

    private void OnCountUp(IEventObject e)
    {
        if (tweener)
        {
            // Reset comes first so the tween replays from its start, even if a previous run is
            // part way through.
            tweener.Reset();
            tweener.Play(true);
        }
    }
}
