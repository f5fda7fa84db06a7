/*
 * Sets a slider's full size to a portrait or a landscape value whenever the layout changes.
 */
using UnityEngine;


[RequireComponent(typeof(UISlider))]
[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Slider")]
public class UISavedLayoutSlider : UISavedLayout
{
    UISlider slider;

    public Vector2 portraitFullSize = new Vector2(0, 0);
    public Vector2 landscapeFullSize = new Vector2(0, 0);

	// Update is called once per frame
    void Update()
    {

    }

    protected override void Reposition(UISavedLayoutType layout)
    {
        // Fetched on the first layout pass and kept in slider after that.
        if (slider == null)
        {
            slider = gameObject.GetComponent<UISlider>();
        }
        base.Reposition(layout);
        if (layout == UISavedLayoutType.Portrait)
        {

            slider.fullSize = portraitFullSize;
        }
        else
        {
            slider.fullSize = landscapeFullSize;
        }
    }
}
