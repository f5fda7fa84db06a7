/*
 * Base for components that react once data is ready. Awake registers for the "OnDataReady"
 * notification and then runs DoAwake exactly once. OnDataReady forwards to DoOnDataReady only
 * after that initialization.
 */
using UnityEngine;

public class OnDataReadySubscriber : MonoBehaviour
{
    private bool _initialized;

    public OnDataReadySubscriber()
    {
    }

    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
        this.InitializeSelf();
    }

    protected virtual void DoAwake()
    {
    }

    protected virtual void DoOnDataReady()
    {
    }

    private void InitializeSelf()
    {
        if (!this._initialized)
        {
            this.DoAwake();
            this._initialized = true;
        }
    }

    private void OnDataReady()
    {
        if (this._initialized)
        {
            this.DoOnDataReady();
        }
    }
}
