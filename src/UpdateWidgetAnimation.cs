/*
 * Runs in edit mode as well. Each frame it forces the UIWidget on this object to update when its
 * color differs from the one recorded last time.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UpdateWidgetAnimation : MonoBehaviour {

    UIWidget widget;
    bool onlyUpdateIfColorChanges = true;
    Color lastColor = new Color();

	void Start () 
    {
        widget = GetComponent<UIWidget>();
        lastColor = widget.color;
	}
	
	void Update ()
    {
        // While the color matches the recorded one, the update is skipped.
        if (onlyUpdateIfColorChanges == true && lastColor == widget.color)
            return;

        widget.ForceUpdate();
        lastColor = widget.color;
	}
}
