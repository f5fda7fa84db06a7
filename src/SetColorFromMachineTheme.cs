/*
 * Tints the attached widget, renderer material and camera background with one colour from the
 * current level's theme, and can also set a parent button's state colours. SetColor picks the
 * colour from the colorTheme choice, adjusts its alpha and brightness, and applies it to each of
 * those components that is present. Awake calls it when the component is enabled, and OnEnable
 * calls it again when the onEnable flag is set.
 */
using UnityEngine;

public class SetColorFromMachineTheme : MonoBehaviour
{
	[Tooltip("Color theme setting, defined by the level (machine) in LevelManager")]
	public ColorTheme colorTheme;

	[Tooltip("Apply to any parent button color scripts, this will set up the hover and disabled states to be simular to the selected color")]
	public bool applyToParentButton = false;

	[Tooltip("Use the alpha that is already defined on the sprite or widget, ignore the alpha defined in the color theme")]
	public bool preserveAlpha = false;
	
	private UIWidget widget;
    public bool onEnable;

    [Tooltip("Multiply the color by this value, use this to get a brighter or darker shader of the color")]
	public float colorMultiply = 1;
	public void Awake()
	{
        if (enabled==false) return;
        SetColor();
	}
	
	public void SetColor()
	{
        // With no current level nothing changes, so the components keep their scene colours.
        if (LevelManager.CurrentLevel == null) return;
        Color color;
		if (colorTheme == ColorTheme.ButtonColor)
		{
			color = LevelManager.CurrentLevel.buttons;
		}
		else if (colorTheme == ColorTheme.BackgroundColor)
		{
			color = LevelManager.CurrentLevel.background;
		}
		else if (colorTheme == ColorTheme.ReelColor)
		{
			color = LevelManager.CurrentLevel.reelsBG;
		}
        else if (colorTheme == ColorTheme.MachineLevelColor)
        {
            color = LevelManager.CurrentLevel.machineLevelColor;
        }
		else if (colorTheme == ColorTheme.SpinButtonColor)
		{
			color = LevelManager.CurrentLevel.spinButtonColor;
		}
		else
		{
			// Any theme without a case here shows as magenta.
			color = Color.magenta;
		}

		widget = (UIWidget)GetComponent(typeof(UIWidget)) as UIWidget;
		if (widget)
		{
			// Let's preserve this stuff.. 
			// An explicit alpha value has been defined, so we'll keep that
			if(preserveAlpha)
			{
				// This changes the local colour value, so the renderer, camera and button below
				// also get the widget's alpha.
				color.a = widget.color.a;
			}

			// colorMultiply scales only RGB, not alpha: (0.5, 0.4, 0.2) with 1.5 becomes (0.75,
			// 0.6, 0.3).
			widget.color = new Color(color.r * colorMultiply, color.g * colorMultiply, color.b * colorMultiply, color.a);
		}
		
		if (renderer != null && renderer.material)
		{	
			renderer.material.color = new Color(color.r * colorMultiply, color.g * colorMultiply, color.b * colorMultiply, color.a);
		}
		
		if (camera != null)
		{
			camera.backgroundColor = new Color(color.r * colorMultiply, color.g * colorMultiply, color.b * colorMultiply, color.a);
		}
		
		if (applyToParentButton)
		{
			UIButton buttonParent = (UIButton)transform.parent.GetComponent(typeof(UIButton));
			if(!buttonParent)
			{
				buttonParent = (UIButton)transform.parent.parent.GetComponent(typeof(UIButton));
			}
			
			if(buttonParent)
			{
				// Button colours use the unmultiplied colour. The disabled, hover and pressed
				// states are derived from it through HSBColor.ChangeHSB with different factors.
				buttonParent.defaultColor = color;
				buttonParent.disabledColor = HSBColor.ChangeHSB(color, 0.0f, 0.9f, 0.6f);
				buttonParent.hover = HSBColor.ChangeHSB(color, 0.0f, 1.5f, 1.5f);
				buttonParent.pressed = HSBColor.ChangeHSB(color, 0.05f, 1.5f, 1.5f);
			}
		}
	}
    private void OnEnable()
    {
        if (onEnable) SetColor();
    }
}
