/*
 * Base view for store items whose subclasses override PlayPresetEffect to show a package and
 * PlayerCollected to react to collection; the base versions do nothing.
 */
using UnityEngine;

public class ItemView : MonoBehaviour
{
    public class SendCollectedEvent
    {
        public GameObject target;
        public string functionName = "PlayerCollected";
    }

    [HideInInspector]
    private UIPanel _panel;
    public UIPanel panel 
    {
        get
        {
            // Looked up on every read, first on this object and then in parents; returns null
            // after a warning if neither has one.
            _panel = gameObject.GetComponent<UIPanel>();
            if (_panel == null)
            {
                _panel = NGUITools.FindInParents<UIPanel>(gameObject);
                if (_panel == null)
                {
                    Debug.LogWarning("Could not find ItemView " + gameObject.name + "'s panel!");
                }
            }
            return _panel;
        }
    }
    
    void Awake()
    {
    }
    
    public virtual void PlayPresetEffect(int packageNumber)
    {
    }

    public virtual void PlayerCollected()
    {
    }

}
