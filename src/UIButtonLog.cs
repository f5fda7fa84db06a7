/// <summary>
/// A UIButton that registers itself with UIButtonLogManager when it awakes.
/// </summary>
public class UIButtonLog : UIButton
{
	private void Awake()
	{
		UIButtonLogManager.Register(this);
	}

	public override void OnPress(bool isPressed)
	{
	}
}
