/*
 * The test build's name for the game list; its GameNames is GlobalGameNames.GameNames.
 */
public class TestSlots
{
	public class GlobalGameNames : global::GlobalGameNames
	{
	}
}
