/*
 * Fills a UIGrid with store item buttons instantiated from a prefab as children of the grid, then
 * asks the grid to re-lay out its children.
 */
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class StoreItemGrid : MonoBehaviour
{
	public StoreItemButton buttonPrefab;
	public StoreItemButton[] buttons;
	private UIGrid grid;

	private void Awake()
	{
		this.grid = base.GetComponent<UIGrid>();
	}

	private void Start()
	{
		// When no buttons are assigned, five fixed credit item ids are used as the data.
		if (this.buttons.Length == 0)
		{
			this.PopulateGrid(new string[]
			{
				"slots_credits1",
				"slots_credits2",
				"slots_credits3",
				"slots_credits4",
				"slots_credits5"
			}, "credits");
		}
	}

	private void PopulateGrid(string[] data, string itemType)
	{
		Debug.LogError("Every day I'm populatin'");
		int num = 5;
		for (int i = 0; i < data.Length; i++)
		{
			// At most five children are created, however long the data array is.
			if (i >= num)
			{
				break;
			}
			GameObject gameObject = NGUITools.AddChild(this.grid.gameObject, this.buttonPrefab.gameObject);
			StoreItemButton component = gameObject.GetComponent<StoreItemButton>();
		}
		this.grid.repositionNow = true;
	}
}
