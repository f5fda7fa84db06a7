/*
 * Forwards UIRoot scale changes to chosen GameObjects by SendMessage while enabled, subscribing in
 * OnEnable and unsubscribing in OnDisable. Each change starts a coroutine that walks the listeners
 * in order and waits for end of frame after every delivery, spreading messages across frames.
 * doOnce entries fire on the first change only.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class UIRootSelectiveListener : MonoBehaviour
{
    [System.Serializable]
    public class UIRootListener
    {
        public GameObject eventReciever;
        [HideInInspector]
        public bool hasPerformed = false;
        public string callWhenNotified = string.Empty;
        public bool doOnce = true;

        public void DeliverMessage()
        {
            // DontRequireReceiver makes a receiver without the named method get ignored instead of
            // raising an error.
            eventReciever.SendMessage(callWhenNotified, SendMessageOptions.DontRequireReceiver);
        }
    }

    public UIRoot uiroot;
    public UIRootListener[] listeners = new UIRootListener[0];

    void OnEnable()
    {
        uiroot.OnScaleChange += OnScaleChange;
    }

    void OnDisable()
    {
        uiroot.OnScaleChange -= OnScaleChange;
    }

    void OnScaleChange()
    {
        StartCoroutine(yieldExecution());
    }

    IEnumerator yieldExecution()
    {
        for (int i = 0; i < listeners.Length; i++)
        {
            if (listeners[i].doOnce)
            {
                if (!listeners[i].hasPerformed)
                {
                    listeners[i].hasPerformed = true;
                    listeners[i].DeliverMessage();
                }
                else
                {
                    // An already-performed doOnce entry is skipped with no frame wait.
                    continue;
                }
            }
            else
            {
                listeners[i].DeliverMessage();
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
