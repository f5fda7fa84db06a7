/*
 * Each Toggle call switches the required UILabel between the text it had in Start and toggleText.
 * Toggle must not be called before Start has cached the label.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class ToggleLabel : MonoBehaviour 
{
    public string toggleText = "Toggle To This";

    private UILabel label;
    private string originalText;

    private bool toggled;

	// Use this for initialization
	public void Start () 
    {
        label = gameObject.GetComponent<UILabel>();
        // The original text is read only once here, so any other change made to the label later is
        // lost when Toggle switches back.
        originalText = label.text;
	}

    public void Toggle()
    {
        if (toggled == false)
        {
            toggled = true;
            label.text = toggleText;
        }
        else
        {
            toggled = false;
            label.text = originalText;
        }
    }

}
