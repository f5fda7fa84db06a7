/*
 * Replays the attached tweener from its start whenever the player-win notification it registers
 * for in Awake is posted.
 */
using UnityEngine;

[RequireComponent(typeof(UITweener))] 
public class PlayTweenOnWin : MonoBehaviour
{
    private UITweener tweener;

    void Awake()
    {
        tweener = gameObject.GetComponent<UITweener>();
        NotificationCenter.DefaultCenter.AddObserver(this,"OnPlayerWin");
    }
    private void OnPlayerWin()
    {
        if (tweener)
        {
            tweener.Reset();
            tweener.Play(true);
        }
    }
}
