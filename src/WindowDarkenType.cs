/// <summary>
/// Names how the screen behind a window is darkened: fully, as a banner, or not at all.
/// </summary>
public enum WindowDarkenType{
	Full,
	Banner,
	None,
	Game //So far only used for regular game win and dalnevex windows.
}
