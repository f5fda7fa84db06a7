/*
 * Shows one short message at a time by fading its UIPanel, or else its label and sprite, in and
 * out. ShowMessage resets the object and starts ShowMessageDelayed, which waits, fades in and then
 * calls HideMessage after messageShowTime. The fade-out tween calls DisableLabel back on this
 * object, which hides, destroys or deactivates the message and repositions the parent stack. When
 * the object cannot run coroutines yet, the text is queued and retried.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WinMessage : MonoBehaviour
{

    //this script handles the fading and animation of common messages, like FREE SPIN, COLLECT, NOT ENOUGH CHIPS, etc.

    private UIPanel panel;
    public UILabel messageLabel; //the messages use labels
    public UISprite messageSprite; //every now and then there some special graphics used to display the messages, so it also has a sprite
    public bool destroyWhenFinished;
    public float messageShowDelay;

    public bool tweenPositionIn;
    public Vector3 fadePosition;

    private Vector3 originalPos;

    public ParticleSystem startParticle;

    private UITable parentTable;

    [NonSerialized]
    public WinMessageStack winMessageStackParent;

    public bool usePanelForFading = true;
    public float fadeInSpeed = 0.25f;
    public float fadeOutSpeed = 0.25f;
    public float messageShowTime = 2f;

    public string messageQueued = string.Empty;

    // Use this for initialization
    void Start()
    {
        // The panel lookup tries this object first, then its ancestors. When usePanelForFading is
        // off, no panel is sought and the label and sprite fade individually.
        if (!panel && usePanelForFading)
        {
            panel = gameObject.GetComponent<UIPanel>();
        }

        if (!panel && transform.parent && usePanelForFading)
        {
            panel = gameObject.GetComponentInParent<UIPanel>();

        }

        if (!panel && usePanelForFading)
        {
            Debug.LogError("No panel found for " + gameObject.name);
        }

        // Start requires a parent transform; the parent's UITable and WinMessageStack, where
        // present, are repositioned when the message finishes.
        parentTable = transform.parent.gameObject.GetComponent<UITable>();

        originalPos = transform.localPosition;

        if (panel)
        {
            // Starting fully transparent keeps the message invisible until its first fade-in.
            panel.alpha = 0f;
        }

        //it's important that the label is disabled from the start
        //if not, multiple messages overlap when they quickly appear
        messageLabel.enabled = false;

        if (messageSprite)
        {
            messageSprite.enabled = false;
        }

        winMessageStackParent = transform.parent.GetComponent<WinMessageStack>();
    }

    void TestMessage()
    {
    }

    public void ShowMessage(string msg)
    {

        // Clearing the queue first stops a pending checkMessageQueued retry from replaying an
        // older text over this one.
        this.messageQueued = string.Empty;

        //activate the gameobject and make the bg viewable
        NGUITools.SetActive(gameObject, true);

        // Make visible
        this.enabled = true;

        this.transform.localPosition = originalPos;

        this.StartParticle();

        // Activating this object is not enough when an ancestor is inactive. In that case the text
        // is stored and retried 0.2 s later, and this repeats until a coroutine can start.
        if (this.gameObject.activeInHierarchy && this.enabled == true)
            StartCoroutine(ShowMessageDelayed(msg));
        else
        {
            this.messageQueued = msg;

            Invoke("checkMessageQueued", 0.2f);
        }
    }

    void checkMessageQueued()
    {
        if (messageQueued != string.Empty)
        {
            ShowMessage(messageQueued);
        }

    }

    IEnumerator ShowMessageDelayed(string msg)
    {
        // For example, with messageShowDelay 0.5, fadeInSpeed 0.25 and messageShowTime 2, the text
        // appears at 0.5 s, is fully faded in at 0.75 s and starts fading out at 2.5 s.
        yield return new WaitForSeconds(messageShowDelay);

        messageLabel.enabled = true;
        messageLabel.text = msg;

        if (messageSprite)
        {
            messageSprite.enabled = true;
        }

        if (panel)
        {
            TweenAlpha.Begin(panel.gameObject, fadeInSpeed, 1f);
        }
        else
        {
            TweenAlpha.Begin(messageLabel.gameObject, fadeInSpeed, 1f);
            if (messageSprite)
            {
                messageSprite.alpha = 0f;
                TweenAlpha.Begin(messageSprite.gameObject, fadeInSpeed, 1f);
            }
        }

        yield return StartCoroutine(WaitAndHideMessage(messageShowTime));

    }



    IEnumerator WaitAndHideMessage(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        HideMessage();

    }

    void HideMessage()
    {

        UITweener tween;

        if (panel)
        {
            tween = TweenAlpha.Begin(panel.gameObject, fadeOutSpeed, 0f);
            // The tweener that Begin placed on the panel object is fetched so that its callback
            // targets this object, where DisableLabel lives, even when the panel sits on a parent.
            tween.callWhenFinished = "DisableLabel";
            tween = panel.gameObject.GetComponent<UITweener>();
            tween.eventReceiver = gameObject;
        }
        else
        {
            tween = TweenAlpha.Begin(messageLabel.gameObject, fadeOutSpeed, 0f);
            tween.callWhenFinished = "DisableLabel";

            if (messageSprite)
            {
                // Only the label's tween carries the callback; the sprite fades alongside it
                // without one.
                TweenAlpha.Begin(messageSprite.gameObject, fadeOutSpeed, 0f);
            }

            tween = messageLabel.gameObject.GetComponent<UITweener>();
            tween.eventReceiver = gameObject;
        }

    }

    public void DisableLabel()
    {
        messageLabel.enabled = false;
        if (messageSprite)
        {
            messageSprite.enabled = false;
        }

        if (destroyWhenFinished)
        {

            // After removal, the parent table is repositioned so the remaining messages close the
            // gap.
            NGUITools.Destroy(gameObject);
            if (parentTable)
                parentTable.Reposition();
        }

        //disable the panel, otherwise it will cause draw calls, because panels will always be on screen as Invisible
        else
        {
            NGUITools.SetActive(gameObject, false);
        }

        // The stack is repositioned in both the destroy case and the deactivate case.
        if (winMessageStackParent)
        {
            winMessageStackParent.Reposition();
        }

    }

    void StartParticle()
    {

        if (startParticle)
            startParticle.Play();

    }

}
